/*
 * ShopInfo holds the platform shop id and the app shop id. The request model here and both shop
 * response types inherit these fields unchanged.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Stores.Requests
{
    public class ShopInfoRequestModel : ShopInfo
    {
    }

    public class ShopInfo
    {
        [JsonPropertyName("shop_id")]
        public long ShopID { get; set; }

        [JsonPropertyName("app_shop_id")]
        public string AppShopID { get; set; }
    }
}
