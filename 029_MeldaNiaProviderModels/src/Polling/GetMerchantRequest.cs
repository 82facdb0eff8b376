/*
 * JSON GET for one merchant, keyed by MerchantId. Unlike the Merchants class of the same name, it
 * uses JSON content type and carries no ViewMode.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Polling
{
    public class GetMerchantRequest : Request
    {
        public string MerchantId { get; set; }

        public GetMerchantRequest(string merchantId, string accessToken) 
            : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
