/*
 * JSON GET with no fields of its own; only the access token is supplied.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Polling
{
	public class GetMyMerchantRequest : Request
    {
        public GetMyMerchantRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
