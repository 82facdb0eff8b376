/*
 * Builds three POST requests to the payment hub: a card charge, a saved-card lookup by user and a
 * card removal. Each serializes its input to JSON, targets the configured base URL plus a fixed
 * path, adds the bearer header through HttpRequestMessageHelper and attaches the body as UTF-8
 * application/json. PaymentHubCieloApi and PaymentHubApi send the results.
 */
using Newtonsoft.Json;
using CALVONO.Common.PaymentHub.Models;
using CALVONO.Common.PaymentHub.Providers.Cielo.Models;
using System.Net.Http;
using System.Text;

namespace CALVONO.Common.PaymentHub.Providers.Cielo
{
    public class CieloFactory
    {
        public static HttpRequestMessage BuildSaleRequest(CieloSale cieloSale)
        {
            var requestString = JsonConvert.SerializeObject(cieloSale);

            // Uses the same ChargeCreditCard path as PagSeguroFactory.BuildSaleRequest; the two
            // differ only in the case of Transaction.
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, PaymentHubConfigurations.PaymentHubApiUrl + "/transaction/ChargeCreditCard");

            Helpers.HttpRequestMessageHelper.AddHeaders(ref httpRequestMessage);

            if (requestString != null)
            {
                httpRequestMessage.Content = new StringContent(requestString, Encoding.UTF8, "application/json");
            }
            return httpRequestMessage;
        }

        public static HttpRequestMessage BuildGetSavedCardsExternalUserId(PaymentHubBaseRequest baseRequest)
        {
            // If a derived request is passed, Json.NET writes every field of its runtime type, not
            // just the base ones.
            var requestString = JsonConvert.SerializeObject(baseRequest);

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, PaymentHubConfigurations.PaymentHubApiUrl + "/info/GetSavedCardsExternalUserId");

            Helpers.HttpRequestMessageHelper.AddHeaders(ref httpRequestMessage);

            if (requestString != null)
            {
                httpRequestMessage.Content = new StringContent(requestString, Encoding.UTF8, "application/json");
            }
            return httpRequestMessage;
        }

        public static HttpRequestMessage BuildPaymentHubForgetCardRequest(PaymentHubForgetCardRequest  forgetCardRequest)
        {
       
            // The card token travels in the JSON body of a POST, not in the URL.
            var requestString = JsonConvert.SerializeObject(forgetCardRequest);

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, PaymentHubConfigurations.PaymentHubApiUrl + "/info/ForgetCard");

            Helpers.HttpRequestMessageHelper.AddHeaders(ref httpRequestMessage);

            if (requestString != null)
            {
                httpRequestMessage.Content = new StringContent(requestString, Encoding.UTF8, "application/json");
            }
            return httpRequestMessage;
        }
    }
}
