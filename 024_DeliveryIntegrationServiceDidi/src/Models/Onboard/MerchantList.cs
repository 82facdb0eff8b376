/*
 * Wraps merchants in a "merchants" JSON array, initialized empty so adding needs no null check.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Onboard
{
    public class MerchantList
    {
        [JsonPropertyName("merchants")]
        public List<MerchantData> Merchants { get; set; } = new List<MerchantData>();
    }
}
