/*
 * Pairs an item id with an integer price, mapped to the JSON fields app_item_id and price.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Menus
{
    public class AppMgItem
    {
        [JsonPropertyName("app_item_id")]
        public string AppItemID { get; set; }

        [JsonPropertyName("price")]
        public int Price { get; set; }
    }
}
