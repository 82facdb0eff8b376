/*
 * Body for the set-status call: an auth token, a business status code from StoreStatus and an
 * auto-switch code from StoreStatusSwitch, all named in snake_case JSON.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Stores.Requests
{
    public class SetStoreStatusRequestModel
    {
        [JsonPropertyName("auth_token")]
        public string AuthToken { get; set; }

        [JsonPropertyName("biz_status")]
        public int BizStatus { get; set; }

        [JsonPropertyName("auto_switch")]
        public int AutoSwitch { get; set; }
    }
}
