/*
 * Tokens and lifetime returned by the iFood authorization and refresh calls.
 */
namespace DeliveryIntegration.Service.Consumer.Models.Response
{
    public class IfoodTokenResponse
    {
        public string accessToken { get; set; }
        public string refreshToken { get; set; }
        public int expiresIn { get; set; }
    }
}
