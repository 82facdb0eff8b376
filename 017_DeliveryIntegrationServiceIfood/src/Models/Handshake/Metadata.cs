/*
 * Dispute metadata: maximum and current amounts, evidence media, items and garnish items, plus
 * lists of allowed extra times, allowed time reasons and cancellation reasons.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Handshake
{
    public class Metadata
    {
        [JsonPropertyName("maxAmount")]
        public Amount MaxAmount { get; set; }

        [JsonPropertyName("amount")]
        public Amount Amount { get; set; }

        [JsonPropertyName("evidences")]
        public List<Media> Evidences { get; set; }

        /// <summary>
        /// The singular property name Item still binds the JSON array items, and an absent array
        /// leaves it null rather than empty.
        /// </summary>
        [JsonPropertyName("items")]
        public List<Item> Item { get; set; }

        [JsonPropertyName("garnishItems")]
        public List<GarnishItem> GarnishItems { get; set; }

        [JsonPropertyName("allowedsAdditionalTimeInMinutes")]
        public List<int> AllowedsAdditionalTimeInMinutes { get; set; }

        [JsonPropertyName("allowedsAdditionalTimeReasons")]
        public List<string> AllowedsAdditionalTimeReasons { get; set; }

        [JsonPropertyName("acceptCancellationReasons")]
        public List<string> AcceptCancellationReasons { get; set; }
    }
}
