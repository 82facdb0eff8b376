/*
 * Fields shared by the payment hub requests, plus an abstract layer adding order id, charge amount
 * and current payment and transaction ids, which sale and refund bodies extend.
 */
namespace CALVONO.Common.PaymentHub.Models
{
    public class PaymentHubBaseRequest
    {
        public string RequestId { get; set; }
        public string ClientSystemName { get; set; }
        public string PaymentProviderName { get; set; }
        public string CustomerIdentification { get; set; }
    }

    public abstract class PaymentHubBaseSaleRequest : PaymentHubBaseRequest
    {
        public int RequestLogId { get; set; }
        public string CurrentPaymentId { get; set; }
        public string ClientSystemOrderId { get; set; }
        public decimal ChargeAmount { get; set; }
        public string CurrentTransactionId { get; set; }
    }
}
