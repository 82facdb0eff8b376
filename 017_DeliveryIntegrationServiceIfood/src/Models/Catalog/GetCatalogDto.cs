/*
 * Catalog summary with id, status, groupId and a list of context strings; modifiedAt is a
 * non-nullable DateTime, so it must arrive as ISO 8601 and reads as DateTime.MinValue when absent.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class GetCatalogDto
    {
        [JsonPropertyName("catalogId")]
        public string CatalogId { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("context")]
        public List<string> Context { get; set; }

        [JsonPropertyName("modifiedAt")]
        public DateTime ModifiedAt { get; set; }

        [JsonPropertyName("groupId")]
        public string GroupId { get; set; }
    }
}
