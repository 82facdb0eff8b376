/*
 * Form-encoded GET for a merchant's payment method settings, keyed by MerchantId. The two-argument
 * constructor chains to the token one, so method, content type and authentication are in place
 * before the id is stored.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantPaymentMethodsRequest : Request
    {
        public string MerchantId { get; set; }

        public GetMerchantPaymentMethodsRequest(string merchantId, string accessToken)
            : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantPaymentMethodsRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
