/*
 * Sends saved-card lookup, card removal and refund calls to the payment hub and deserializes each
 * reply, with the factories building the requests. One HttpClient is created in the static
 * constructor and reused by every call. Each catch block rethrows unchanged, so errors reach the
 * caller with their original stack.
 */
using Newtonsoft.Json;
using CALVONO.Common.PaymentHub.Enums;
using CALVONO.Common.PaymentHub.Models;
using CALVONO.Common.PaymentHub.Providers.Cielo;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CALVONO.Common.PaymentHub
{
    public class PaymentHubApi
    {
        private static HttpClient _httpClient;

        static PaymentHubApi()
        {
            _httpClient = new HttpClient();
        }
       

        public static async Task<PaymentHubCard> GetSavedCard(PaymentHubBaseRequest baseRequest)
        {
            try
            {
                var httpRequestMessage = CieloFactory.BuildGetSavedCardsExternalUserId(baseRequest);

                // The status code is not checked here, so an error reply is still parsed as a
                // PaymentHubCard.
                var response = await _httpClient.SendAsync(httpRequestMessage);

                var result = await response.Content.ReadAsAsync<PaymentHubCard>();

                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }

        public static async Task ForgetSavedCard(PaymentHubForgetCardRequest forgetCardRequest)
        {
            try
            {
                var httpRequestMessage = CieloFactory.BuildPaymentHubForgetCardRequest(forgetCardRequest);

                var response = await _httpClient.SendAsync(httpRequestMessage);

                var result = await response.Content.ReadAsAsync<PaymentHubSimpleResponse>();

                // The status code is not checked; a reply whose Success is false, including one
                // parsed without that field, throws with the returned error text.
                if (!result.Success)
                {
                    throw new Exception("Erro ao tentar esquecer cartao erro:" + result.Error);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        public static async Task<FinancialTransactionResponse> ProcessRefundAsync(string transactionId, string paymentId, int paymentProviderIntId, string providerKey1, string providerKey2)
        {
            try
            {
                
                // The int is cast straight to PaymentProvider, and the client name passed is the
                // same as the factory's default.
                var httpRequestMessage = PaymentHubCommonFactory.BuildRefundRequest(transactionId,paymentId, (PaymentProvider)paymentProviderIntId, providerKey1, providerKey2,"MeldaNia");
                
                var response = await _httpClient.SendAsync(httpRequestMessage);

                // Unlike the saved-card call, an error status code is raised as an exception
                // before deserializing.
                response.EnsureSuccessStatusCode();
                var result = await response.Content.ReadAsAsync<FinancialTransactionResponse>();

                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
