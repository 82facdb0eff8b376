/*
 * Expected transfer date, kept as a raw string, with the ExpectedBankAccount it refers to; nested
 * under ExternalConciliationSaleResponse.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class Transfer
    {
        [JsonPropertyName("expectedTransferDate")]
        public string ExpectedTransferDate { get; set; }

        [JsonPropertyName("expectedBankAccount")]
        public ExpectedBankAccount ExpectedBankAccount { get; set; }
    }
}
