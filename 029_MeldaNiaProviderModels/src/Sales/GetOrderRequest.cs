/*
 * Holds one OrderId for a bearer-authenticated, form-encoded GET; SalesService places the id in
 * the /orders path.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Sales
{
    public class GetOrderRequest : Request
    {
        public string OrderId { get; set; }

        public GetOrderRequest(string orderId, string accessToken) : this(accessToken)
        {
            OrderId = orderId;
        }

        public GetOrderRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.GET;

            AddBearerAuthentication(accessToken);
        }
    }
}
