/*
 * Pairs an orderId with its Payment, and inherits ErrorResponse's members.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class PaymentDetailsResponse : ErrorResponse
    {
        [JsonPropertyName("orderId")]
        public string OrderId;

        [JsonPropertyName("payment")]
        public Payment Payment;
    }
}
