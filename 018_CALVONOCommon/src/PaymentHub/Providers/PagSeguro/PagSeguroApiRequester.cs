/*
 * Builds and sends the hub calls that use PagSeguroCredentials: one asks for a session id, the
 * other charges a card. Both are JSON POSTs to the configured base URL plus a path, with the
 * bearer header. PaymentHubPagSeguroApi sends them through one HttpClient made in its static
 * constructor. GetSession returns null on an empty reply, and ProcessPaymentAsync turns failures
 * into PaymentHubRequestException messages.
 */
using Newtonsoft.Json;
using CALVONO.Common.PaymentHub.Exceptions;
using CALVONO.Common.PaymentHub.Models;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace CALVONO.Common.PaymentHub.Providers.PagSeguro
{
    public class PagSeguroFactory
    {
        public static HttpRequestMessage BuildGetSessionRequest(string email, string token)
        {           
            // The client and provider names are fixed here. The credentials go in
            // PaymentProviderCredentials, not the PaymentProviderCredentialsObject name that the
            // sale and refund bodies use.
            var getSessionRequest = new PagSeguroGetSessionRequest()
            {
                ClientSystemName = "MeldaNia",
                PaymentProviderCredentials = new PagSeguroCredentials() { Email = email, Token = token },
                PaymentProviderName = "PagSeguro",
            };

            var requestString = JsonConvert.SerializeObject(getSessionRequest);

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, PaymentHubConfigurations.PaymentHubApiUrl + "/Transaction/GetSession");

            Helpers.HttpRequestMessageHelper.AddHeaders(ref httpRequestMessage);

            if (requestString != null)
            {
                httpRequestMessage.Content = new StringContent(requestString, Encoding.UTF8, "application/json");
            }

            return httpRequestMessage;
        }

        public static HttpRequestMessage BuildSaleRequest(PagSeguroSale pagSeguroSale)
        {
            var requestString = JsonConvert.SerializeObject(pagSeguroSale);

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, PaymentHubConfigurations.PaymentHubApiUrl + "/Transaction/ChargeCreditCard");

            Helpers.HttpRequestMessageHelper.AddHeaders(ref httpRequestMessage);

            if (requestString != null)
            {
                httpRequestMessage.Content = new StringContent(requestString, Encoding.UTF8, "application/json");
            }

            return httpRequestMessage;
        }

    }

    public class PagSeguroGetSessionResponse
    {
        public string SessionId { get; set; }
    }

    public class PaymentHubPagSeguroApi
    {
        private static HttpClient _httpClient;

        static PaymentHubPagSeguroApi()
        {
            _httpClient = new HttpClient();
        }

        public static async Task<string> GetSession(string email, string token)
        {
            try
            {
                var httpRequestMessage = PagSeguroFactory.BuildGetSessionRequest(email, token);

                var response = await _httpClient.SendAsync(httpRequestMessage);

                // The status code is not checked. The body is read as text first so that an empty
                // reply returns null instead of reaching the deserializer.
                var content = await response.Content.ReadAsStringAsync();

                if(String.IsNullOrEmpty(content))
                {
                    return null;
                }

                // A JSON body without SessionId gives null; a body that is not JSON makes
                // DeserializeObject throw.
                var result = JsonConvert.DeserializeObject<PagSeguroGetSessionResponse>(content);

                return result.SessionId;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// This method has no try/catch, so exceptions from SendAsync or the deserializer reach the
        /// caller directly.
        /// </summary>
        public static async Task<FinancialTransactionResponse> ProcessPaymentAsync(PagSeguroSale pagSeguroSale)
        {
                var httpRequestMessage = PagSeguroFactory.BuildSaleRequest(pagSeguroSale);

                var httpResponseMessage = await _httpClient.SendAsync(httpRequestMessage);

                // The body is read before the status is checked so that the error branch can parse
                // it.
                var result = await httpResponseMessage.Content?.ReadAsStringAsync();

                if (!httpResponseMessage.IsSuccessStatusCode || String.IsNullOrEmpty(result))
                {
                    // The empty-body check runs first, so an error status with no body reports no
                    // response rather than trying to parse an error object.
                    if (String.IsNullOrEmpty(result))
                    {
                        throw new PaymentHubRequestException("Sem resposta do processamento do pagamento");
                    }

                    if (!httpResponseMessage.IsSuccessStatusCode)
                    {
                        // An error reply is expected to carry an error field, whose text passes
                        // through Helper.RemoveHtml before it becomes the exception message.
                        var errorResponse = JsonConvert.DeserializeObject<PaymentHubErrorResponse>(result);

                        throw new PaymentHubRequestException(Helper.RemoveHtml(errorResponse.error));
                    }

                    throw new PaymentHubRequestException("Erro indefinido ao processar pagamento");                   
                }

                var transactionResult = JsonConvert.DeserializeObject<FinancialTransactionResponse>(result);

                return transactionResult;
        }
    }
}
