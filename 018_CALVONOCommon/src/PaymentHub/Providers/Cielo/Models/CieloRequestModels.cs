/*
 * Sale body for a card charge. It adds customer, items, card, installments and invoice text to the
 * shared sale fields, and sends merchant id and key in PaymentProviderCredentialsObject.
 */
using CALVONO.Common.PaymentHub.Models;
using System.Collections.Generic;

namespace CALVONO.Common.PaymentHub.Providers.Cielo.Models
{
    public class CieloSale : PaymentHubBaseSaleRequest
    {
        public PaymentHubCustomer Customer { get; set; }
        /// <summary>
        /// Starts as an empty list so callers can add items without creating it.
        /// </summary>
        public List<PaymentHubOrderItem> Items { get; set; } = new List<PaymentHubOrderItem>();
        public PaymentHubCard CreditCard { get; set; }
        /// <summary>
        /// Defaults to a single installment.
        /// </summary>
        public int PaymentInstallments { get; set; } = 1;
        public string PaymentInvoiceDisplayText { get; set; }
        public CieloCredentials PaymentProviderCredentialsObject { get; set; }
    }

    public class CieloCredentials
    {
        public string MerchantId { get; set; }
        public string MerchantKey { get; set; }
    }
}
