/*
 * Holds access and refresh tokens, the token type and an integer expiry, on top of ErrorResponse
 * fields.
 */
using DeliveryIntegration.Domain.Models.Responses;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class TokenResponse : ErrorResponse
    {
        public string accessToken { get; set; }
        public string refreshToken { get; set; }
        public string type { get; set; }
        public int expiresIn { get; set; }
    }
}
