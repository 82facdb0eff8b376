/*
 * Holds the app and shop ids with an auth token and its expiration time, serialized under the
 * property names as written.
 */
namespace DeliveryIntegration.Service.Didi.Models
{
    public class AuthResponse
    {
        public long app_id { get; set; }

        public string app_shop_id { get; set; }

        public string auth_token { get; set; }

        public int token_expiration_time { get; set; }
    }
}
