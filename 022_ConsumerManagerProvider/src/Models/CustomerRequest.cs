namespace Consumer.Manager.Provider.Models
{
    /// <summary>
    /// The customer a request refers to, sent inside the request body.
    /// </summary>
    public class CustomerRequest
    {
        public int Id { get; set; }
    }
}
