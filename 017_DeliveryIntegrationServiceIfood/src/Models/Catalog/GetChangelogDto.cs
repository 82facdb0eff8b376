/*
 * One changelog entry for a category within a catalog, with owner, system and the category's
 * status. Both timestamps are non-nullable DateTime, so each must arrive as an ISO 8601 string,
 * and an absent one reads back as DateTime.MinValue rather than null.
 */
using System;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class GetChangelogDto
    {
        [JsonPropertyName("ownerId")]
        public string OwnerId { get; set; }

        [JsonPropertyName("catalogId")]
        public string CatalogId { get; set; }

        [JsonPropertyName("categoryId")]
        public string CategoryId { get; set; }

        [JsonPropertyName("categoryStatus")]
        public string CategoryStatus { get; set; }

        [JsonPropertyName("modifiedAt")]
        public DateTime ModifiedAt { get; set; }

        [JsonPropertyName("changelogIngestedAt")]
        public DateTime ChangelogIngestedAt { get; set; }

        [JsonPropertyName("systemId")]
        public string SystemId { get; set; }
    }
}
