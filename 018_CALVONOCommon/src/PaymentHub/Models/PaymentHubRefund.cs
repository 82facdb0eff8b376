/*
 * Refund body built by PaymentHubCommonFactory; its credentials object is CieloCredentials or
 * PagSeguroCredentials depending on the provider.
 */
using System.Net.Http;

namespace CALVONO.Common.PaymentHub.Models
{
    public class PaymentHubRefund: PaymentHubBaseSaleRequest
    {
        public string PaymentProviderTransactionId { get; set; }
        public string PaymentProviderPaymentId { get; set; }
        public object PaymentProviderCredentialsObject { get; set; }
    }
}
