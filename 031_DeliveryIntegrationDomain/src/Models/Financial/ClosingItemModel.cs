/*
 * Describes one closing entry with its type, amount, status, transaction id and payment date, and
 * links to its bank account through AccountDetailsModel, which is declared alongside.
 */
using System;

namespace DeliveryIntegration.Domain.Models.Financial
{
    public class AccountDetailsModel
    {
        public string BankName { get; set; }
        public string BankNumber { get; set; }
        public string BranchCode { get; set; }
        public string AccountNumber { get; set; }
        public string AccountDigit { get; set; }
        public string DocumentNumber { get; set; }
    }

    public class ClosingItemModel
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public double Amount { get; set; }
        public string Status { get; set; }
        public AccountDetailsModel AccountDetails { get; set; }
        /// <summary>
        /// PaymentDate is a string, so any parsing to a date is left to the caller.
        /// </summary>
        public string PaymentDate { get; set; }
        public string TransactionId { get; set; }
    }
}
