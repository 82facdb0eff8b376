/*
 * Per-context modifier settings: status, a nested PriceDto, externalCode and the catalogContext it
 * applies to, linked by id strings to an item context and a parent option.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class ContextModifierDto
    {
        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("price")]
        public PriceDto Price { get; set; }

        [JsonPropertyName("externalCode")]
        public string ExternalCode { get; set; }

        [JsonPropertyName("catalogContext")]
        public string CatalogContext { get; set; }

        [JsonPropertyName("itemContextId")]
        public string ItemContextId { get; set; }

        [JsonPropertyName("parentOptionId")]
        public string ParentOptionId { get; set; }
    }
}
