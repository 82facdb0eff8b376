/*
 * Sends HTTP requests through one lazily created, process-wide HttpClient with GZip decompression.
 * It returns the status code and body as a SendResult instead of throwing on error statuses.
 * Failed responses, or all responses when WriteLog is set, are written to the optional Logger.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service
{
    public class WebRequestService : IWebRequestService
    {
        /// <summary>
        /// The field is static, so all WebRequestService instances share one client and its
        /// connection pool.
        /// </summary>
        private static HttpClient _httpClient;
        private static string _baseUrl;
        public bool WriteLog { get; set; }
        public ILogger Logger { get; set; }

        public WebRequestService()
        {
        }

        private static HttpClient GetInstance()
        {
            if (_httpClient == null)
            {
                var client = new HttpClient(new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                });
                // The base address is applied only when the client is first built; later changes
                // to _baseUrl do not reach the existing client.
                if (_baseUrl != null)
                {
                    client.BaseAddress = new Uri(_baseUrl);
                }

                _httpClient = client;
            }

            return _httpClient;
        }

        public async Task<SendResult> SendAsync<T>(T message, CancellationToken cancellationToken = default(CancellationToken)) where T : class
        {
            var request = message as HttpRequestMessage;
            // Only an HttpRequestMessage is accepted; any other T fails before a request is made.
            if (request == null) throw new ArgumentException("message");

            var response = await GetInstance().SendAsync(request, cancellationToken);
            // The body is read for every status, so error payloads reach the caller in Content.
            var content = await response.Content?.ReadAsStringAsync();

            SendResult ret = new SendResult()
            {
                StatusCode = (int)response.StatusCode,
                Content = content
            };

            if (response.IsSuccessStatusCode == false || WriteLog == true)
            {

                Logger?.WriteInfo($"{request.RequestUri.ToString()}");
                Logger?.WriteInfo($"{ret.StatusCode.ToString()}");
                Logger?.WriteInfo($"{ret.Content}");
                Logger?.WriteInfo($"{response.ReasonPhrase}");

            }

            return ret;


        }


    }
}
