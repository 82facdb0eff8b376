/*
 * Generic envelope for API replies. It carries an error number, error message, request id, a
 * timestamp in seconds with an optional millisecond timestamp, and a typed data payload.
 */
using System;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models
{
    public class ApiResponse<T>
    {
        [JsonPropertyName("errno")]
        public int ErrorNumber { get; set; }

        [JsonPropertyName("errmsg")]
        public string ErrorMessage { get; set; }

        [JsonPropertyName("requestId")]
        public string RequestId { get; set; }

        [JsonPropertyName("time")]
        public long Time { get; set; }

        [JsonPropertyName("msectime")]
        public long? MsecTime { get; set; }

        [JsonPropertyName("data")]
        public T Data { get; set; }

        /// <summary>
        /// Only zero counts as success; any other error number, negative ones included, is a
        /// failure.
        /// </summary>
        public bool IsSuccess => ErrorNumber == 0;

        public DateTime GetUtcDateTime()
        {
            // Prefers the millisecond field when present. For example, MsecTime 1500 gives 1.5 s
            // after the Unix epoch; otherwise Time is read as whole seconds.
            if (MsecTime == null)
                return DateTimeOffset.FromUnixTimeSeconds(Time).UtcDateTime;
            else
                return DateTimeOffset.FromUnixTimeMilliseconds(MsecTime.Value).UtcDateTime;
        }
    }
}
