using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    /// <summary>
    /// Uses public fields, not properties; System.Text.Json ignores fields unless IncludeFields is
    /// enabled, so each field is marked with JsonInclude to be read and written.
    /// </summary>
    public class SelectedDisputeAlternative
    {
        [JsonInclude]
        [JsonPropertyName("id")]
        public string Id;

        [JsonInclude]
        [JsonPropertyName("type")]
        public string Type;

        [JsonInclude]
        [JsonPropertyName("metadata")]
        public Metadata Metadata;
    }
}
