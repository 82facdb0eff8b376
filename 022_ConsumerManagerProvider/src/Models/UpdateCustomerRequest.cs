namespace Consumer.Manager.Provider.Models
{
    /// <summary>
    /// Updates the logged customer: same path as registration, sent as PUT with authentication.
    /// </summary>
    public class UpdateCustomerRequest : RegisterCustomerRequest
    {
        public int? MainCustomerId { get; set; }
        public string MainDocument { get; set; }
        public string SecondaryDocument { get; set; }
        public bool IsMain { get; set; }
        public int SubscriptionId { get; set; }
        public bool OnlyCustomer { get; set; }

        public UpdateCustomerRequest(string accessToken)
        {
            Method = Providers.Application.Models.RequestMethod.Put;
            AddBearerAuthentication(accessToken);
        }
    }
}
