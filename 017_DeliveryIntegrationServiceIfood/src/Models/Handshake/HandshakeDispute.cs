/*
 * One dispute with its action, timeout action, type, group, message, offered alternatives and
 * metadata; the Metadata type resolves to the Handshake class in this namespace, not the Financial
 * one.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    public class HandshakeDispute
    {
        [JsonPropertyName("disputeId")]
        public string DisputeId { get; set; }

        [JsonPropertyName("action")]
        public string Action { get; set; }

        [JsonPropertyName("timeoutAction")]
        public string TimeoutAction { get; set; }

        [JsonPropertyName("handshakeType")]
        public string HandshakeType { get; set; }

        [JsonPropertyName("handshakeGroup")]
        public string HandshakeGroup { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// Non-nullable, unlike CreatedAt: an absent expiresAt reads as DateTime.MinValue, while an
        /// absent createdAt stays null.
        /// </summary>
        [JsonPropertyName("expiresAt")]
        public DateTime ExpiresAt { get; set; }

        [JsonPropertyName("alternatives")]
        public List<DisputeAlternative> Alternatives { get; set; }

        [JsonPropertyName("metadata")]
        public Metadata Metadata { get; set; }

        [JsonPropertyName("createdAt")]
        public DateTime? CreatedAt { get; set; }
    }
}
