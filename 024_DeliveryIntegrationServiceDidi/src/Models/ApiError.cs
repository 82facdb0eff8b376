/*
 * Holds an error code and message, read from the JSON fields "code" and "message".
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models
{
    public class ApiError
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
