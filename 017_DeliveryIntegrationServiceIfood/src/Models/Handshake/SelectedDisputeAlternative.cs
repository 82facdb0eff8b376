using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    /// <summary>
    /// Uses public fields, not properties; System.Text.Json ignores fields unless IncludeFields is
    /// enabled, so these values may not be read or written.
    /// </summary>
    public class SelectedDisputeAlternative
    {
        [JsonPropertyName("id")]
        public string Id;

        [JsonPropertyName("type")]
        public string Type;

        [JsonPropertyName("metadata")]
        public Metadata Metadata;
    }
}
