/*
 * HTTP client for the PaymentHub API. CreateClient builds one HttpClient on the given base URL,
 * plus two sub-clients, PaymentMethods and Payments, that send through it. Each sub-client method
 * turns its request into a relative path and calls SendAsync. SendAsync adds the tokens as
 * headers, writes an optional JSON body and maps the reply into the response type. Failure
 * statuses come back as a response holding only ErrorMessage instead of an exception, while
 * transport errors from HttpClient still throw.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Consumer.PaymentHub.Provider.Models.Requests;
using Consumer.PaymentHub.Provider.Models.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Consumer.PaymentHub.Provider
{
    /// <summary>
    /// Cliente da API PaymentHub
    /// </summary>
    public interface IPaymentHubClient
    {
        PaymentMethodsClient PaymentMethods { get; }

        PaymentsClient Payments { get; }
    }

    public class PaymentHubClient : IPaymentHubClient
    {
        /// <summary>
        /// Camel case turns PaymentMethodId into paymentMethodId both ways; ignoring nulls drops an
        /// unset Customer or Description from the body.
        /// </summary>
        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly HttpClient http;

        public PaymentMethodsClient PaymentMethods { get; }

        public PaymentsClient Payments { get; }

        private PaymentHubClient(string apiUrl)
        {
            // Relative paths resolve against the base. Without the trailing slash, a base ending
            // in /api/v2 would lose v2, and payments would land at /api/payments. TrimEnd first
            // keeps a slash the caller already gave from doubling.
            http = new HttpClient { BaseAddress = new Uri(apiUrl.Trim().TrimEnd('/') + "/") };
            PaymentMethods = new PaymentMethodsClient(this);
            Payments = new PaymentsClient(this);
        }

        /// <summary>
        /// Cria o cliente para a URL da API (inclui /api/v2)
        /// </summary>
        public static IPaymentHubClient CreateClient(string apiUrl)
        {
            return new PaymentHubClient(apiUrl);
        }

        /// <summary>
        /// Envia a requisição com os tokens do usuário e da aplicação; um status de erro vem em ErrorMessage
        /// </summary>
        internal async Task<T> SendAsync<T>(HttpMethod method, string path, PaymentHubRequest request, object body = null)
            where T : IPaymentHubResponse, new()
        {
            using (var message = new HttpRequestMessage(method, path))
            {
                message.Headers.Add("X-User-Token", request.UserToken);
                message.Headers.Add("X-App-Token", request.AppToken);

                if (body != null)
                    message.Content = new StringContent(JsonConvert.SerializeObject(body, JsonSettings), Encoding.UTF8, "application/json");

                using (var response = await http.SendAsync(message).ConfigureAwait(false))
                {
                    var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    // The body text becomes the error, or the reason phrase when the body is
                    // blank; a 404 with an empty body gives ErrorMessage "Not Found".
                    if (!response.IsSuccessStatusCode)
                        return new T { ErrorMessage = string.IsNullOrWhiteSpace(content) ? response.ReasonPhrase : content };

                    // An empty or literal null body deserializes to null, so a blank success
                    // yields an empty response rather than null.
                    return JsonConvert.DeserializeObject<T>(content, JsonSettings) ?? new T();
                }
            }
        }
    }

    public class PaymentMethodsClient
    {
        private readonly PaymentHubClient client;

        internal PaymentMethodsClient(PaymentHubClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Formas de pagamento do usuário filtradas por adquirente, provedor e tipo
        /// </summary>
        public Task<PaymentMethodsResponse> GetByUserAsync(UserPaymentMethodsRequest request)
        {
            // Null filters become empty values, so all three keys are always present in the query.
            var path = "payment-methods?acquirer=" + Uri.EscapeDataString(request.Acquirer ?? "")
                + "&provider=" + Uri.EscapeDataString(request.Provider ?? "")
                + "&type=" + Uri.EscapeDataString(request.Type ?? "");

            return client.SendAsync<PaymentMethodsResponse>(HttpMethod.Get, path, request);
        }
    }

    public class PaymentsClient
    {
        private readonly PaymentHubClient client;

        internal PaymentsClient(PaymentHubClient client)
        {
            this.client = client;
        }

        public Task<PaymentResponse> CreateAsync(CreatePaymentRequest request)
        {
            // The same object supplies the headers and the body; JsonIgnore keeps its tokens out
            // of the JSON.
            return client.SendAsync<PaymentResponse>(HttpMethod.Post, "payments", request, request);
        }

        public Task<PaymentStatusResponse> CheckStatusAsync(CheckPaymentStatusRequest request)
        {
            // EscapeDataString keeps an id containing slashes or spaces inside one path segment; a
            // null id throws ArgumentNullException before any request is sent.
            return client.SendAsync<PaymentStatusResponse>(HttpMethod.Get, "payments/" + Uri.EscapeDataString(request.PaymentId) + "/status", request);
        }

        public Task<PaymentResponse> GetByIdAsync(GetPaymentRequest request)
        {
            return client.SendAsync<PaymentResponse>(HttpMethod.Get, "payments/" + Uri.EscapeDataString(request.PaymentId), request);
        }

        public Task<PaymentStatusResponse> CancelAsync(CancelPaymentRequest request)
        {
            return client.SendAsync<PaymentStatusResponse>(HttpMethod.Post, "payments/" + Uri.EscapeDataString(request.PaymentId) + "/cancel", request);
        }
    }
}
