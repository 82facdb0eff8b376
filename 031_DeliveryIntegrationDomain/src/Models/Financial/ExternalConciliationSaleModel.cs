/*
 * One sale for conciliation, grouping order identity and status with the payment, billing and
 * transfer parts defined in the other Financial models.
 */
using System;

namespace DeliveryIntegration.Domain.Models.Financial
{
    public class ExternalConciliationSaleModel
    {
        public string OrderId { get; set; }
        public string OrderDate { get; set; }
        public string LastProcessingDate { get; set; }
        public string OrderStatus { get; set; }
        public string CompanyName { get; set; }
        public string DocumentNumber { get; set; }
        public string BusinessModelOrder { get; set; }
        public string PeriodId { get; set; }

        /// <summary>
        /// OrderDateTime and LastProcessingDateTime exist beside the string dates above, and
        /// nothing here keeps the two forms in step.
        /// </summary>
        public DateTime OrderDateTime { get; set; }
        public DateTime LastProcessingDateTime { get; set; }

        public string DeliveryProviderType { get; set; }
        public string SalesChannel { get; set; }
        public string DisplayId { get; set; }

        public PaymentModel PaymentModel { get; set; }
        public BillingModel BillingModel { get; set; }
        public TransferModel TransferModel { get; set; }
    }
}
