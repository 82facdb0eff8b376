/*
 * Payload read after setting the store status. Only SubBizStatus is used, compared with
 * StoredOpened to set the saved open flag.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Stores.Responses
{
    public class StoreStatusData
    {
        [JsonPropertyName("biz_status")]
        public bool BizStatus { get; set; }

        [JsonPropertyName("auto_switch")]
        public bool AutoSwitch { get; set; }

        [JsonPropertyName("sub_biz_status")]
        public int SubBizStatus { get; set; }
    }
}
