/*
 * Holds the merchant API's store schedule data. ShiftMerchant maps a shift through
 * JsonPropertyName, keeping day of week and start as strings and duration as an int.
 * MerchantInterruptionResponse uses its lowercase names as keys and parses start and end as
 * DateTime.
 */
using System;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    /// <summary>
    /// One opening shift of the store as the merchant API sends it.
    /// </summary>
    public class ShiftMerchant
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("storeId")]
        public string StoreId { get; set; }

        [JsonPropertyName("dayOfWeek")]
        public string DayOfWeek { get; set; }

        [JsonPropertyName("start")]
        public string Start { get; set; }

        [JsonPropertyName("duration")]
        public int Duration { get; set; }

        [JsonPropertyName("enabled")]
        public bool Enabled { get; set; }

        [JsonPropertyName("createdAt")]
        public DateTime CreatedAt { get; set; }
    }

    public class MerchantInterruptionResponse
    {
        public string id { get; set; }
        public string description { get; set; }
        public DateTime start { get; set; }
        public DateTime end { get; set; }
    }
}
