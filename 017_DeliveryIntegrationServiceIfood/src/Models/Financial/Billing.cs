/*
 * Monetary amounts and rates for one order's billing, bound from camelCase JSON, with
 * ErrorResponse's members inherited. Every field is double?, so a value missing from the payload
 * stays null and can be told apart from a real zero.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class Billing : ErrorResponse
    {
        /// <summary>
        /// WhenWritingNull drops gmv from serialized output when it has no value, so a null Gmv is
        /// never written as "gmv": null.
        /// </summary>
        [JsonPropertyName("gmv")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? Gmv { get; set; }

        /// <summary>
        /// Unlike Gmv, this field and every one after it are written as an explicit JSON null when
        /// unset, unless the serializer options themselves ignore nulls.
        /// </summary>
        [JsonPropertyName("initialTotalBag")]
        public double? InitialTotalBag { get; set; }

        [JsonPropertyName("totalBag")]
        public double? TotalBag { get; set; }

        [JsonPropertyName("deliveryFee")]
        public double? DeliveryFee { get; set; }

        [JsonPropertyName("benefitIfood")]
        public double? BenefitIfood { get; set; }

        [JsonPropertyName("benefitMerchant")]
        public double? BenefitMerchant { get; set; }

        [JsonPropertyName("commission")]
        public double? Commission { get; set; }

        [JsonPropertyName("acquirerFee")]
        public double? AcquirerFee { get; set; }

        [JsonPropertyName("deliveryCommission")]
        public double? DeliveryCommission { get; set; }

        /// <summary>
        /// Rates sit beside their amounts as separate values; nothing in this class derives one
        /// from the other.
        /// </summary>
        [JsonPropertyName("commissionRate")]
        public double? CommissionRate { get; set; }

        [JsonPropertyName("acquirerFeeRate")]
        public double? AcquirerFeeRate { get; set; }

        [JsonPropertyName("anticipationFee")]
        public double? AnticipationFee { get; set; }

        [JsonPropertyName("anticipationFeeRate")]
        public double? AnticipationFeeRate { get; set; }

        [JsonPropertyName("smallOrderFee")]
        public double? SmallOrderFee { get; set; }

        [JsonPropertyName("totalDebit")]
        public double? TotalDebit { get; set; }

        [JsonPropertyName("totalCredit")]
        public double? TotalCredit { get; set; }

        [JsonPropertyName("benefitPaymentCredit")]
        public double? BenefitPaymentCredit { get; set; }

        [JsonPropertyName("benefitAcquirerFee")]
        public double? BenefitAcquirerFee { get; set; }

        [JsonPropertyName("consumerPaymentIfood")]
        public double? ConsumerPaymentIfood { get; set; }
    }
}
