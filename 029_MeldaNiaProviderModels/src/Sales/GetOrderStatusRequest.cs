/*
 * Same shape as GetOrderRequest; its GET method keeps the shared /orders/{id}/status URL a read
 * rather than the PUT status change.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Sales
{
    public class GetOrderStatusRequest : Request
    {
        public string OrderId { get; set; }

        public GetOrderStatusRequest(string orderId, string accessToken) : this(accessToken)
        {
            OrderId = orderId;
        }

        public GetOrderStatusRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.GET;

            AddBearerAuthentication(accessToken);
        }
    }
}
