/*
 * Form-encoded GET for a customer of a merchant; the constructors set only the merchant id,
 * method, content type and authentication.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantCustomerRequest : Request
    {
        public string MerchantId { get; set; }

        /// <summary>
        /// No constructor assigns this, so a caller who wants a specific customer sets it after
        /// construction.
        /// </summary>
        public string CustomerId { get; set; }

        public GetMerchantCustomerRequest(string merchantId, string accessToken)
            : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantCustomerRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
