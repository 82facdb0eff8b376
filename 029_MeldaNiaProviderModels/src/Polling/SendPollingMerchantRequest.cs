/*
 * JSON POST with no fields of its own; the constructor sets content type, method and bearer
 * authentication.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Polling
{
    public class SendPollingMerchantRequest : Request
    {
        public SendPollingMerchantRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);
        }
    }
}
