/*
 * Transfer listing for a merchant over a date range, nested as ListTransferResponse, then one
 * Settlement per calculation window, then ClosingItem entries, each ClosingItem carrying an
 * AccountDetails. The four classes only bind JSON; balance is read as sent and is not computed
 * from closing item amounts here.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class AccountDetails
    {
        [JsonPropertyName("bankName")]
        public string BankName { get; set; }

        [JsonPropertyName("bankNumber")]
        public string BankNumber { get; set; }

        [JsonPropertyName("branchCode")]
        public string BranchCode { get; set; }

        [JsonPropertyName("accountNumber")]
        public string AccountNumber { get; set; }

        /// <summary>
        /// Unlike ExpectedBankAccount, this shape has a single accountDigit and no branch digit,
        /// and it adds documentNumber.
        /// </summary>
        [JsonPropertyName("accountDigit")]
        public string AccountDigit { get; set; }

        [JsonPropertyName("documentNumber")]
        public string DocumentNumber { get; set; }
    }

    public class ClosingItem
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        /// <summary>
        /// A plain double, so an absent amount reads as 0 and cannot be told apart from a real
        /// zero.
        /// </summary>
        [JsonPropertyName("amount")]
        public double Amount { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("accountDetails")]
        public AccountDetails AccountDetails { get; set; }

        [JsonPropertyName("paymentDate")]
        public string PaymentDate { get; set; }

        [JsonPropertyName("transactionId")]
        public string TransactionId { get; set; }
    }

    public class ListTransferResponse
    {
        /// <summary>
        /// Begin and end dates, like paymentDate and the calculation window bounds, stay unparsed
        /// strings.
        /// </summary>
        [JsonPropertyName("beginDate")]
        public string BeginDate { get; set; }

        [JsonPropertyName("endDate")]
        public string EndDate { get; set; }

        [JsonPropertyName("balance")]
        public double Balance { get; set; }

        [JsonPropertyName("merchantId")]
        public string MerchantId { get; set; }

        [JsonPropertyName("settlements")]
        public List<Settlement> Settlements { get; set; }
    }

    public class Settlement
    {
        [JsonPropertyName("startDateCalculation")]
        public string StartDateCalculation { get; set; }

        [JsonPropertyName("endDateCalculation")]
        public string EndDateCalculation { get; set; }

        [JsonPropertyName("closingItems")]
        public List<ClosingItem> ClosingItems { get; set; }
    }
}
