/*
 * Sends HTTP requests for the consumer services through one static HttpClient that all subclasses
 * share. GetInstance creates the client on first use, with its base address and a User-Agent built
 * from the entry assembly. Send runs each request on it and turns a non-success status into a
 * ConsumerApiException that carries the status code and body, so callers only get successful
 * responses back.
 */
using DeliveryIntegration.Service.Consumer.Interfaces;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer
{
    public class BaseConsumerService : IBaseConsumerService
    {
        static HttpClient _httpClient;
        const string _baseUrl = "https://ifood-gateway.partner-apis.example/";

        /// <summary>
        /// Host of the gateway when the settings name one (ConsumerSettingsModel.IfoodGatewayUrl);
        /// read when the shared client is created.
        /// </summary>
        public static string ApiUrl { get; set; }

        public BaseConsumerService()
        {
        }

        static HttpClient GetInstance()
        {
            if (_httpClient == null)
            {
                var assemblyName = Assembly.GetEntryAssembly()?.GetName();
                var headerProduct = new ProductInfoHeaderValue(assemblyName?.Name ?? "Consumer", assemblyName?.Version?.ToString() ?? "14");
                var headerComment = new ProductInfoHeaderValue("(+https://www.partner.example)");

                _httpClient = new HttpClient()
                {
                    BaseAddress = new Uri(string.IsNullOrEmpty(ApiUrl) ? _baseUrl : ApiUrl.TrimEnd('/') + "/")
                };
                _httpClient.DefaultRequestHeaders.UserAgent.Add(headerProduct);
                _httpClient.DefaultRequestHeaders.UserAgent.Add(headerComment);
            }
            return _httpClient;
        }

        public async Task<HttpResponseMessage> Send(HttpRequestMessage request)
        {
            var response = await GetInstance().SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                string conteudo = await response.Content?.ReadAsStringAsync();
                throw new ConsumerApiException((int)response.StatusCode, conteudo);
            }
            return response;
        }
    }
}
