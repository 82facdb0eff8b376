/*
 * Form-encoded GET keyed by MerchantId. The two-argument constructor runs the token constructor
 * first, which sets content type, GET and bearer authentication, and then stores the id.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantDeliveryRequest : Request
    {
        public string MerchantId { get; set; }

        public GetMerchantDeliveryRequest(string merchantId, string accessToken)
            : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantDeliveryRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
