/*
 * Builds the POST request that asks the payment hub to cancel a transaction. It picks the
 * credentials type from the provider, serializes the refund as JSON and adds the auth header.
 */
using Newtonsoft.Json;
using CALVONO.Common.PaymentHub.Enums;
using CALVONO.Common.PaymentHub.Models;
using CALVONO.Common.PaymentHub.Providers.Cielo.Models;
using CALVONO.Common.PaymentHub.Providers.PagSeguro;
using System.Net.Http;
using System.Text;

namespace CALVONO.Common.PaymentHub
{
    public class PaymentHubCommonFactory
    {
        public static HttpRequestMessage BuildRefundRequest(string transactionId, string paymentId, PaymentProvider paymentProvider, string providerKey1, string providerKey2, string clientSystemName = "MeldaNia")
        {
            // Because this starts as an empty refund, a provider other than the two handled below
            // still yields a request, with every field at its default.
            var refundRequest = new PaymentHubRefund();

            if (paymentProvider == PaymentProvider.Cielo)
            {
                // providerKey1 and providerKey2 become MerchantId and MerchantKey here but Email
                // and Token in the other branch, so callers must pass them in the order each
                // provider expects.
                refundRequest = new PaymentHubRefund()
                {
                    PaymentProviderTransactionId = transactionId,
                    PaymentProviderPaymentId = paymentId,
                    PaymentProviderName = "Cielo",
                    ClientSystemName = clientSystemName,
                    PaymentProviderCredentialsObject = new CieloCredentials() { MerchantId = providerKey1, MerchantKey = providerKey2 }
                };
            }
            else if (paymentProvider == PaymentProvider.PagSeguro)
            {
                refundRequest = new PaymentHubRefund()
                {
                    PaymentProviderTransactionId = transactionId,
                    PaymentProviderPaymentId = paymentId,
                    PaymentProviderName = "PagSeguro",
                    ClientSystemName = clientSystemName,
                    PaymentProviderCredentialsObject = new PagSeguroCredentials() { Email = providerKey1, Token = providerKey2 }
                };
            }

            // The credentials property is typed object, so it is serialized by its runtime type
            // and that type's own field names reach the body.
            var requestString = JsonConvert.SerializeObject(refundRequest);

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, PaymentHubConfigurations.PaymentHubApiUrl + "/transaction/CancelTransaction");

            Helpers.HttpRequestMessageHelper.AddHeaders(ref httpRequestMessage);

            if (requestString != null)
            {
                httpRequestMessage.Content = new StringContent(requestString, Encoding.UTF8, "application/json");
            }
            return httpRequestMessage;
        }
    }
}
