/*
 * Integer value and originalValue pair read from JSON; either field left out of the payload stays
 * 0.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class AdditionalProp1
    {
        [JsonPropertyName("value")]
        public int Value { get; set; }

        [JsonPropertyName("originalValue")]
        public int OriginalValue { get; set; }
    }
}
