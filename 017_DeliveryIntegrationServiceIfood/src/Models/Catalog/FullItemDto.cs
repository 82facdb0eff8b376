/*
 * Groups one ItemDto with its products, option groups and options, sent as flat sibling lists
 * rather than nested, plus an ErrorResponseDto; an array missing from the JSON stays null rather
 * than empty.
 */
using DeliveryIntegration.Service.Ifood.Models.Response;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class FullItemDto
    {
        [JsonPropertyName("item")]
        public ItemDto Item { get; set; }

        [JsonPropertyName("products")]
        public List<ProductDto> Products { get; set; }

        [JsonPropertyName("optionGroups")]
        public List<OptionGroupDto> OptionGroups { get; set; }

        [JsonPropertyName("options")]
        public List<OptionDto> Options { get; set; }

        [JsonPropertyName("error")]
        public ErrorResponseDto Error { get; set; }
    }
}
