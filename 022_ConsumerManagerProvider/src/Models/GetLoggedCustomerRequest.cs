/*
 * Bearer-authenticated JSON GET for the logged customer; the access token is its only input.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetLoggedCustomerRequest : Request
    {
        public GetLoggedCustomerRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;

            AddBearerAuthentication(accessToken);
        }
    }
}
