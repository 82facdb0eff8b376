/*
 * Holds the JSON shapes of the dispute exchange. Item, GarnishItem, Media and Amount describe what
 * is in dispute. HandshakeSettlement and HandshakePlatformCreated carry status and reason. The
 * last class names an alternative by its type and metadata. Every property maps to its camelCase
 * key through JsonPropertyName, so renaming a C# property leaves the wire format unchanged.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    public class Amount
    {
        [JsonPropertyName("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Kept as text, not a number. Under System.Text.Json a JSON number under this key fails
        /// deserialization, and any sum needs the string parsed first.
        /// </summary>
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }

    public class Media
    {
        /// <summary>
        /// Each key fills only its own property, so a payload using content_type leaves this one
        /// null; readers should check both.
        /// </summary>
        [JsonPropertyName("contentType")]
        public string ContentType { get; set; }

        /// <summary>
        /// Same value under the key the sandbox sends.
        /// </summary>
        [JsonPropertyName("content_type")]
        public string ContentTypeDev { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }

        [JsonPropertyName("imageId")]
        public string ImageId { get; set; }
    }

    public class Item
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("uniqueId")]
        public string UniqueId { get; set; }

        [JsonPropertyName("externalCode")]
        public string ExternalCode { get; set; }

        /// <summary>
        /// Quantity and Index are non-nullable ints, so missing quantity or index keys leave them
        /// at 0.
        /// </summary>
        [JsonPropertyName("quantity")]
        public int Quantity { get; set; }

        [JsonPropertyName("index")]
        public int Index { get; set; }

        [JsonPropertyName("amount")]
        public Amount Amount { get; set; }

        [JsonPropertyName("reason")]
        public string Reason { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }
    }

    public class GarnishItem
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Item carries uniqueId, while garnish items carry parentUniqueId instead; these classes
        /// do no lookup between the two.
        /// </summary>
        [JsonPropertyName("parentUniqueId")]
        public string ParentUniqueId { get; set; }

        [JsonPropertyName("externalCode")]
        public string ExternalCode { get; set; }

        [JsonPropertyName("quantity")]
        public int Quantity { get; set; }

        [JsonPropertyName("index")]
        public int Index { get; set; }

        [JsonPropertyName("amount")]
        public Amount Amount { get; set; }

        [JsonPropertyName("reason")]
        public string Reason { get; set; }
    }

    public class DisputeAlternative
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("metadata")]
        public Metadata Metadata { get; set; }
    }

    public class HandshakeSettlement
    {
        [JsonPropertyName("disputeId")]
        public string DisputeId { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("reason")]
        public string Reason { get; set; }

        [JsonPropertyName("selectedDisputeAlternative")]
        public SelectedDisputeAlternative SelectedDisputeAlternative { get; set; }
    }

    public class HandshakePlatformCreated
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("reason")]
        public string Reason { get; set; }

        [JsonPropertyName("disputeId")]
        public string DisputeId { get; set; }

        /// <summary>
        /// Kept as a raw string, unlike the DateTime CreatedAt of the reconciliation reply, so any
        /// date format deserializes and parsing is left to the reader.
        /// </summary>
        [JsonPropertyName("createdAt")]
        public string CreatedAt { get; set; }
    }

    public class HandshakePlatformAlternativeRequest
    {
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("metadata")]
        public HandshakePlatformAlternativeMetadata Metadata { get; set; }
    }
}
