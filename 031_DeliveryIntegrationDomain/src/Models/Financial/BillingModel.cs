/*
 * Holds the billing figures of one conciliation sale as nullable doubles, so a figure missing from
 * the source stays null instead of reading as zero.
 */
namespace DeliveryIntegration.Domain.Models.Financial
{
    public class BillingModel
    {
        public double? Gmv { get; set; }
        public double? InitialTotalBag { get; set; }
        public double? TotalBag { get; set; }
        public double? DeliveryFee { get; set; }
        public double? BenefitIfood { get; set; }
        public double? BenefitMerchant { get; set; }
        public double? Commission { get; set; }
        public double? AcquirerFee { get; set; }
        public double? DeliveryCommission { get; set; }
        /// <summary>
        /// CommissionRate, AcquirerFeeRate and AnticipationFeeRate sit beside their matching
        /// amounts, but nothing here derives one from the other, so whoever maps the data must fill
        /// both.
        /// </summary>
        public double? CommissionRate { get; set; }
        public double? AcquirerFeeRate { get; set; }
        public double? AnticipationFee { get; set; }
        public double? AnticipationFeeRate { get; set; }
        public double? SmallOrderFee { get; set; }
        public double? TotalDebit { get; set; }
        public double? TotalCredit { get; set; }
        public double? BenefitPaymentCredit { get; set; }
        public double? BenefitAcquirerFee { get; set; }

        /// <summary>
        /// Comprimento que o cliente efetuou. 
        /// Esse parametro sera utilizado apenas para conciliação futura, com a indicação de crédito para merchant.
        /// </summary>
        public double? ConsumerPaymentIfood { get; set; }
    }
}
