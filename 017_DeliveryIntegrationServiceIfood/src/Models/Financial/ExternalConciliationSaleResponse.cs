/*
 * Reconciliation view of one sale, inheriting ErrorResponse: order identity and status, the
 * company and its document number, then nested Payment, Billing and Transfer objects from this
 * namespace. A nested object missing from the JSON stays null, so callers check each one before
 * reading its fields.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class ExternalConciliationSaleResponse : ErrorResponse
    {
        [JsonPropertyName("orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// Dates come twice: orderDate and lastProcessingDate stay raw strings, while the DateTime
        /// pair below is parsed by the serializer.
        /// </summary>
        [JsonPropertyName("orderDate")]
        public string OrderDate { get; set; }

        [JsonPropertyName("lastProcessingDate")]
        public string LastProcessingDate { get; set; }

        [JsonPropertyName("orderStatus")]
        public string OrderStatus { get; set; }

        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }

        [JsonPropertyName("documentNumber")]
        public string DocumentNumber { get; set; }

        [JsonPropertyName("businessModelOrder")]
        public string BusinessModelOrder { get; set; }

        [JsonPropertyName("periodId")]
        public string PeriodId { get; set; }

        /// <summary>
        /// Non-nullable, so JSON without this field yields DateTime.MinValue, and a value not in
        /// ISO 8601 form makes deserialization throw.
        /// </summary>
        [JsonPropertyName("orderDateTime")]
        public DateTime OrderDateTime { get; set; }

        [JsonPropertyName("lastProcessingDateTime")]
        public DateTime LastProcessingDateTime { get; set; }

        [JsonPropertyName("deliveryProviderType")]
        public string DeliveryProviderType { get; set; }

        [JsonPropertyName("salesChannel")]
        public string SalesChannel { get; set; }

        [JsonPropertyName("displayId")]
        public string DisplayId { get; set; }

        [JsonPropertyName("payment")]
        public Payment Payment { get; set; }

        [JsonPropertyName("billing")]
        public Billing Billing { get; set; }

        [JsonPropertyName("transfer")]
        public Transfer Transfer { get; set; }
    }
}
