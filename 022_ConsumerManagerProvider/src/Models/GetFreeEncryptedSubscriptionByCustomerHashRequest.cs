/*
 * Sends CustomerHash in a JSON POST body, rather than as a GET, to fetch a free encrypted
 * subscription. No bearer token is attached.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetFreeEncryptedSubscriptionByCustomerHashRequest : Request
    {
        public string CustomerHash { get; set; }

        public GetFreeEncryptedSubscriptionByCustomerHashRequest(string customerHash)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;

            CustomerHash = customerHash;
        }
    }
}
