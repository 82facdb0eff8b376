/*
 * Didi token models: the authorization result with app id, access token and Unix expiry, and the
 * bare access token that GetTokenAsync returns.
 */
using System.Numerics;

namespace DeliveryIntegration.Service.Consumer.Models.Didi.Auth
{
    public class DidiTokenResponse
    {
        public BigInteger? AppId { get; set; }
        public string AccessToken { get; set; }
        /// <summary>
        /// Unix timestamp.
        /// </summary>
        public long TokenExpirationTime { get; set; }
    }

    public class DidiToken
    {
        public string AccessToken { get; set; }
    }
}
