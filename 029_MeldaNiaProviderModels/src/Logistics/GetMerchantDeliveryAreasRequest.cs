/*
 * Authenticated form-encoded GET listing one merchant's delivery areas.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics
{
    public class GetMerchantDeliveryAreasRequest : Request
    {
        /// <summary>
        /// Runs the token constructor first and then sets MerchantId; the token-only form leaves
        /// MerchantId null.
        /// </summary>
        public GetMerchantDeliveryAreasRequest(string merchantId, string accessToken) : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantDeliveryAreasRequest(string accessToken)
        {
            Method = RequestMethod.GET;
            ContentType = ContentType.URL_ENCODED_FORM;
            AddBearerAuthentication(accessToken);
        }

        public string MerchantId { get; set; }
    }
}
