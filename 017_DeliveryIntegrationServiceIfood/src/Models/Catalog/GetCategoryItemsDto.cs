/*
 * A category's contents: GetItemDto entries plus products, option groups and options as separate
 * sibling lists, the same layout as FullItemDto but for many items and without an error field.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class GetCategoryItemsDto
    {
        [JsonPropertyName("categoryId")]
        public string CategoryId { get; set; }

        [JsonPropertyName("items")]
        public List<GetItemDto> Items { get; set; }

        [JsonPropertyName("products")]
        public List<ProductDto> Products { get; set; }

        [JsonPropertyName("optionGroups")]
        public List<OptionGroupDto> OptionGroups { get; set; }

        [JsonPropertyName("options")]
        public List<OptionDto> Options { get; set; }
    }
}
