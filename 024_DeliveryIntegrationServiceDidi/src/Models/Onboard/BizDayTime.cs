/*
 * Groups a list of business day numbers with a list of begin/end time ranges. Both start as empty
 * lists, so a fresh instance serializes them as [] rather than null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Onboard
{
    public class BizDayTime
    {
        [JsonPropertyName("bizDay")]
        public List<int> BizDay { get; set; } = new List<int>();

        [JsonPropertyName("bizTime")]
        public List<BizTime> BizTime { get; set; } = new List<BizTime>();
    }
}
