/*
 * Bank account details nested under Transfer. Every part, including the branch and account check
 * digits held in their own fields, is a string, so leading zeros survive and no numeric parsing
 * takes place.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class ExpectedBankAccount
    {
        [JsonPropertyName("bankNumber")]
        public string BankNumber { get; set; }

        [JsonPropertyName("bankName")]
        public string BankName { get; set; }

        [JsonPropertyName("branchCode")]
        public string BranchCode { get; set; }

        [JsonPropertyName("branchCodeDigit")]
        public string BranchCodeDigit { get; set; }

        [JsonPropertyName("accountNumber")]
        public string AccountNumber { get; set; }

        [JsonPropertyName("accountNumberDigit")]
        public string AccountNumberDigit { get; set; }
    }
}
