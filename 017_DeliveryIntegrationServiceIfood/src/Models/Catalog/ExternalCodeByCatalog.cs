/*
 * Pairs an externalCode with the catalogContext it belongs to, both kept as plain strings.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class ExternalCodeByCatalog
    {
        [JsonPropertyName("externalCode")]
        public string ExternalCode { get; set; }

        [JsonPropertyName("catalogContext")]
        public string CatalogContext { get; set; }
    }
}
