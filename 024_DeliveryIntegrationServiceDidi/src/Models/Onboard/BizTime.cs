/*
 * One interval as begin and end strings. Required is only checked when DataAnnotations validation
 * runs, not during JSON deserialization.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Onboard
{
    public class BizTime
    {
        [JsonPropertyName("begin")]
        [Required]
        public string Begin { get; set; }

        [JsonPropertyName("end")]
        [Required]
        public string End { get; set; }
    }
}
