/*
 * Order status change request, set up by its constructors as a JSON PUT carrying a bearer token.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Sales
{
    public class ChangeOrderStatusRequest : Request
    {
        public string OrderId { get; set; }

        public string MerchantId { get; set; }

        public int? ReferenceId { get; set; }

        public int StatusId { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Chains to the token constructor first, so content type, method and authentication are
        /// set before OrderId and StatusId. ReferenceId, MerchantId and Notes stay unset.
        /// </summary>
        public ChangeOrderStatusRequest(string orderId, int statusId, string accessToken) : this(accessToken)
        {
            OrderId = orderId;
            StatusId = statusId;
        }

        public ChangeOrderStatusRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.PUT;

            AddBearerAuthentication(accessToken);
        }
    }
}
