/*
 * Payment details for one order as the JSON sends them: status, type, method, brand, card number,
 * acquirer, nsu, authCode and refund data. Every field, including refundValue and the dates, is a
 * string, so nothing is parsed on deserialization and an unusual format cannot throw here;
 * conversion is left to the caller.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class Payment
    {
        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("method")]
        public string Method { get; set; }

        [JsonPropertyName("brand")]
        public string Brand { get; set; }

        [JsonPropertyName("liability")]
        public string Liability { get; set; }

        [JsonPropertyName("cardNumber")]
        public string CardNumber { get; set; }

        [JsonPropertyName("acquirer")]
        public string Acquirer { get; set; }

        [JsonPropertyName("nsu")]
        public string Nsu { get; set; }

        [JsonPropertyName("authCode")]
        public string AuthCode { get; set; }

        [JsonPropertyName("refundType")]
        public string RefundType { get; set; }

        /// <summary>
        /// Text rather than a number, so sums or comparisons need explicit parsing first.
        /// </summary>
        [JsonPropertyName("refundValue")]
        public string RefundValue { get; set; }

        [JsonPropertyName("refundDate")]
        public string RefundDate { get; set; }

        [JsonPropertyName("paymentDate")]
        public string PaymentDate { get; set; }

        [JsonPropertyName("updatedAt")]
        public string UpdatedAt { get; set; }
    }
}
