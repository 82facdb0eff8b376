/*
 * A shop entry that succeeded: it adds an auth token and its integer expiration time to the
 * inherited shop ids.
 */
using DeliveryIntegration.Service.Didi.Models.Stores.Requests;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Stores.Responses
{
    public class ShopInfoSuccessResponse : ShopInfo
    {
        [JsonPropertyName("auth_token")]
        public string AuthToken { get; set; }

        [JsonPropertyName("token_expiration_time")]
        public int TokenExpirationTime { get; set; }
    }
}
