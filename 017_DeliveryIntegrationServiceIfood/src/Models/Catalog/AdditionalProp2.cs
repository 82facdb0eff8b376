/*
 * Same shape as AdditionalProp1: integer value and originalValue, each 0 when absent from the
 * JSON.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class AdditionalProp2
    {
        [JsonPropertyName("value")]
        public int Value { get; set; }

        [JsonPropertyName("originalValue")]
        public int OriginalValue { get; set; }
    }
}
