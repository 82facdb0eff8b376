/*
 * Details for an alternative: an amount, extra minutes and a reason; additionalTimeInMinutes is a
 * plain int, so it reads as 0 when absent.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    public class HandshakePlatformAlternativeMetadata
    {
        [JsonPropertyName("amount")]
        public HandshakePlatformAlternativeAmount Amount { get; set; }

        [JsonPropertyName("additionalTimeInMinutes")]
        public int AdditionalTimeInMinutes { get; set; }

        [JsonPropertyName("additionalTimeReason")]
        public string AdditionalTimeReason { get; set; }
    }
}
