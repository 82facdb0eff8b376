/*
 * Transaction result that PaymentHubApi, PaymentHubCieloApi and PaymentHubPagSeguroApi deserialize
 * from the hub's JSON reply after a charge or refund.
 */
using CALVONO.Common.PaymentHub.Enums;
using System;

namespace CALVONO.Common.PaymentHub.Models
{
    public class FinancialTransactionResponse
    {
        public int TransactionId { get; set; }
        public int PaymentProviderId { get; set; }
        public string PaymentProviderTransactionId { get; set; }
        public string PaymentProviderPaymentId { get; set; }
        public string ExternalUserId { get; set; }
        public int ClientSystemId { get; set; }
        public int Amount { get; set; }
        public DateTime CreatedAt { get; set; }
        public string RequestId { get; set; }
        public TransactionType TransactionTypeId { get; set; }
        public int EnvironmentId { get; set; }        
        public string CurrencyId { get; set; }
        public FinancialTransactionStatus TransactionStatusId { get; set; }
        /// <summary>
        /// Nullable, so a reply without a fraud score leaves this null rather than zero.
        /// </summary>
        public int? FraudAnalysisScore { get; set; }
        /// <summary>
        /// Typed as object, so the provider's raw reply is kept in whatever shape the deserializer
        /// produces.
        /// </summary>
        public object ProviderRawResponse { get; set; }
    }
}
