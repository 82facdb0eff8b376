/*
 * Keeta token models: the issued access and refresh tokens with ExpiresIn, and the two request
 * settings carrying an authorization code or a refresh token.
 */
namespace DeliveryIntegration.Service.Consumer.Models.Keeta.Auth
{
    public class KeetaToken
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public long ExpiresIn { get; set; }
    }

    public class KeetaAuthorizationTokenSettings
    {
        public string Code { get; set; }
    }

    public class KeetaRefreshTokenSettings
    {
        public string RefreshToken { get; set; }
    }
}
