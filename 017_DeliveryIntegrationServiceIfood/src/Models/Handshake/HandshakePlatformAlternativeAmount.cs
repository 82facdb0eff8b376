/*
 * Monetary amount with its value held as a string beside a currency code, so no numeric parsing
 * happens here.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    public class HandshakePlatformAlternativeAmount
    {
        [JsonPropertyName("value")]
        public string Value { get; set; }

        [JsonPropertyName("currency")]
        public string Currency { get; set; }
    }
}
