/*
 * Request body for a rejection, carrying only a reason string.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    public class HandshakePlatformRejectRequest
    {
        [JsonPropertyName("reason")]
        public string Reason { get; set; }
    }
}
