/*
 * Sends a card charge built by CieloFactory through one shared HttpClient and returns the
 * deserialized transaction when the status code signals success.
 */
using Newtonsoft.Json;
using CALVONO.Common.PaymentHub.Providers.Cielo.Models;
using CALVONO.Common.PaymentHub.Models;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using CALVONO.Common.PaymentHub.Providers;

namespace CALVONO.Common.PaymentHub.Providers.Cielo
{
    public class PaymentHubCieloApi
    {
        private static HttpClient _httpClient;

        static PaymentHubCieloApi()
        {
            _httpClient = new HttpClient();
        }

        public static async Task<FinancialTransactionResponse> ProcessPaymentAsync(CieloSale cieloSale)
        {
            try
            {
                var httpRequestMessage = CieloFactory.BuildSaleRequest(cieloSale);

                var response = await _httpClient.SendAsync(httpRequestMessage);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<FinancialTransactionResponse>();
                }

                // On any non-success status the raw reply body becomes the exception message, so
                // the hub's error text reaches the caller unparsed; an empty body gives an empty
                // message.
                var content = await response.Content.ReadAsStringAsync();
                throw new Exception(content);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
