/*
 * Result of the Didi store bind: the access token, its optional Unix expiry, and a Reason text.
 */
namespace DeliveryIntegration.Service.Consumer.Models.Didi.Store
{
    public class DidiBindResponse
    {
        public string AccessToken { get; set; }
        /// <summary>
        /// Unix timestamp.
        /// </summary>
        public long? TokenExpirationTime { get; set; }
        public string Reason { get; set; }
    }
}
