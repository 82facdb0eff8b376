/*
 * JSON GET for a merchant's status. The only constructor takes just the token, so callers assign
 * MerchantId afterwards.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Polling
{
    public class MerchantStatusRequest : Request
    {
        public string MerchantId { get; set; }

        public MerchantStatusRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
