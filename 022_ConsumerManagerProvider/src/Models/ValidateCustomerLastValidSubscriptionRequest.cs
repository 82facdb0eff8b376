/*
 * JSON POST request, authenticated with a bearer token, that sends an optional computer id and the
 * current version; a null computerId is kept as null.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class ValidateCustomerLastValidSubscriptionRequest 
        : Request
    {
        public int? ComputerId { get; set; }
        public string CurrentVersion { get; set; }

        public ValidateCustomerLastValidSubscriptionRequest(string accessToken, int? computerId, string currentVersion)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);

            ComputerId = computerId;
            CurrentVersion = currentVersion;
        }
    }
}
