/*
 * Payload of the store details reply: the shop ids, the name, and integer codes for business
 * status, sub-status and auto-switch.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Stores.Responses
{
    public class StoreDetailData
    {
        [JsonPropertyName("shop_id")]
        public long ShopID { get; set; }

        [JsonPropertyName("app_shop_id")]
        public string AppShopID { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("biz_status")]
        public int BizStatus { get; set; }

        /// <summary>
        /// StoreDidiService compares this with SubBizStatus.StoredOpened (1) to decide whether the
        /// store counts as open.
        /// </summary>
        [JsonPropertyName("sub_biz_status")]
        public int SubBizStatus { get; set; }

        [JsonPropertyName("auto_switch")]
        public int AutoSwitch { get; set; }
    }
}
