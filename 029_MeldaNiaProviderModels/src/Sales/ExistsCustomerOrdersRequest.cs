/*
 * Carries a customer id, a merchant id and an OrderStatus, set up as a form-encoded GET with
 * bearer authentication.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Sales
{
    public class ExistsCustomerOrdersRequest : Request
    {
        public string CustomerId { get; set; }

        public string MerchantId { get; set; }

        public OrderStatus Status { get; set; }

        /// <summary>
        /// Runs the token constructor first, then fills all three fields; SalesService puts only
        /// CustomerId into the URL.
        /// </summary>
        public ExistsCustomerOrdersRequest(string customerId, string merchantId, OrderStatus status, string accessToken) : this(accessToken)
        {
            CustomerId = customerId;
            MerchantId = merchantId;
            Status = status;
        }

        public ExistsCustomerOrdersRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.GET;

            AddBearerAuthentication(accessToken);
        }
    }
}
