/*
 * Reply to a merchant submission: an optional task id and creation time, an ApiError when present,
 * and a request id. Every field is nullable or a reference type, so absent fields stay null.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Onboard
{
    public class MerchantResponse
    {
        [JsonPropertyName("taskID")]
        public long? TaskID { get; set; }

        [JsonPropertyName("createTime")]
        public int? CreateTime { get; set; }

        [JsonPropertyName("error")]
        public ApiError Error { get; set; }

        [JsonPropertyName("request_id")]
        public string RequestID { get; set; }
    }
}
