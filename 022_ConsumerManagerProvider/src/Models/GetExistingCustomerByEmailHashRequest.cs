/*
 * JSON GET without a bearer token that checks for an existing customer by EmailHash. The hash is
 * stored as given, with no validation.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetExistingCustomerByEmailHashRequest : Request
    {
        public string EmailHash { get; set; }

        public GetExistingCustomerByEmailHashRequest(string emailHash)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;

            EmailHash = emailHash;
        }
    }
}
