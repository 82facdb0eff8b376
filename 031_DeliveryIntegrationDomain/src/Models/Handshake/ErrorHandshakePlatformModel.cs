/*
 * Error body with code and message, bound to lowercase JSON names through System.Text.Json
 * attributes.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class ErrorHandshakePlatformModel
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
