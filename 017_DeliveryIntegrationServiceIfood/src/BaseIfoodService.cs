/*
 * Provides the HTTP plumbing that the merchant API service classes inherit. A single static
 * HttpClient is created lazily with gzip decompression and a base address, and every instance and
 * subclass shares it, so relative request paths resolve against that address. SendAsync is the
 * core path: it sends the request, reads the body as a string and returns the status and body in a
 * SendResult, logging details on failure or when WriteLog is set. ReturnObjectAsync sits on top
 * for bearer-token calls. It serialises the payload to JSON and converts thrown exceptions into
 * SendResults, so callers check status codes instead of catching exceptions.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Ifood.Interfaces;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Ifood.Models.Response;
using DeliveryIntegration.Service.Ifood.Models.Catalog;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public class BaseIfoodService: IBaseIfoodService
    {
        /// <summary>
        /// Per-instance switch: when true, SendAsync logs successful responses as well as failures.
        /// </summary>
        public bool WriteLog { get; set; }

        /// <summary>
        /// Fallback host, used when ApiUrl is null or empty at the moment the shared client is
        /// built.
        /// </summary>
        private const string _baseUrl = "https://merchant-api.ifood.com.br/";

        /// <summary>
        /// Host of the merchant API when the settings name one (ConsumerSettingsModel.IfoodApiUrl);
        /// read when the shared client is created.
        /// </summary>
        public static string ApiUrl { get; set; }
        /// <summary>
        /// Static, so it is shared across all instances and subclasses. BaseAddress is fixed on
        /// first use, and later changes to ApiUrl do not reach this client.
        /// </summary>
        private static HttpClient _httpClient;

        private ILogger Logger { get; set; }
        public BaseIfoodService(ILogger logger)
        {
            Logger = logger;
        }
        /// <summary>
        /// Builds the client on the first call and hands back that same instance to every later
        /// caller.
        /// </summary>
        private static HttpClient GetInstance()
        {
            if (_httpClient == null)
            {
                #pragma warning disable CA2000 // HttpClient é singleton, reutilizado em toda a aplicação
                HttpClient httpClient = new HttpClient(new HttpClientHandler
                #pragma warning restore CA2000
                {
                    // Configura para descompressão automática (Gzip)
                    AutomaticDecompression = DecompressionMethods.GZip
                });

                // Definine o endereço base do serviço
                httpClient.BaseAddress = new Uri(string.IsNullOrEmpty(ApiUrl) ? _baseUrl : ApiUrl);

                _httpClient = httpClient;
            }

            return _httpClient;
        }

        /// <summary>
        /// Unlike SendAsync, this throws HttpResponseException on any non-success status. For 401
        /// and 403 it adds a message asking for authentication to be redone. On success it returns
        /// the response undisposed, for the caller to read.
        /// </summary>
        [Obsolete("Esse método foi substituido por SendAsync")]
        public async Task<HttpResponseMessage> Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = await GetInstance().SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                var responseString = await response.Content?.ReadAsStringAsync();

                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    throw new HttpResponseException((int)response.StatusCode, $"(iFood) Falha na requisição. Será necessário refazer o processo de autenticação. - {responseString}");
                }
                else
                {
                    throw new HttpResponseException((int)response.StatusCode, responseString);
                }
            }

            return response;
        }

        /// <summary>
        /// HTTP error statuses never throw here; they come back to the caller as StatusCode and
        /// Content. Exceptions raised while sending, such as network failures or timeouts, still
        /// propagate to the caller.
        /// </summary>
        public async Task<SendResult> SendAsync(HttpRequestMessage request)
        {
            var response = await GetInstance().SendAsync(request);

            var responseData = await response.Content?.ReadAsStringAsync();

            var result = new SendResult
            {
                StatusCode = (int)response.StatusCode,
                Content = responseData
            };

            // Writes four separate entries: the URI, the status, the body and the reason phrase. A
            // null Logger means nothing is written.
            if (!response.IsSuccessStatusCode || WriteLog)
            {
                Logger?.WriteInfo(request.RequestUri.ToString());
                Logger?.WriteInfo(result.StatusCode.ToString());
                Logger?.WriteInfo(result.Content);
                Logger?.WriteInfo(response.ReasonPhrase);
            }

            return result;
        }

        /// <summary>
        /// Send post / put / delete
        /// </summary>
        public async Task<SendResult> ReturnObjectAsync<T>(string token, HttpMethod method, string url, T contentRequest)
        {
            var result = new SendResult();

            // Removes every U+200B zero-width space, so invisible characters inside concatenated
            // path literals never reach the request URI.
            url = url.Replace("\u200B", "");

            string content = string.Empty;
            // A null payload leaves content empty, and the check below then attaches no body, so
            // GET and DELETE calls pass null.
            if (contentRequest != null)
            {
                content = JsonExtensions.SerializeToString(contentRequest, true);
            }

            using HttpRequestMessage request = new HttpRequestMessage(method, url);
            // The token is sent as given, with no check for null or empty.
            request.Headers.Add("Authorization", "Bearer " + token);

            if (!string.IsNullOrEmpty(content))
            {
                request.Content = new StringContent(content: content, encoding: Encoding.UTF8, mediaType: "application/json");
            }

            // Exceptions whose message contains a JSON "code": field become status 500, with the
            // message as the content. Any other exception becomes status 999 with a serialised
            // error object.
            try
            {
                result = await SendAsync(request);
            }
            catch (Exception ex) when (ex.Message.Contains("\"code\":"))
            {
                result = new SendResult(500, ex.Message);
            }
            catch (Exception ex)
            {
                // The error body places the URL in RequestId and puts the stack trace, HResult and
                // exception source into a single detail entry. Code 999 matches the SendResult
                // status, which marks a caught exception rather than a server reply.
                var erroResponse = new
                {
                    error = new ErrorResponseDto()
                    {
                        Code = "999",
                        Message = ex.Message,
                        RequestId = url,
                        Details = new System.Collections.Generic.List<ErrorResponseDetailsDto>(){
                        new ErrorResponseDetailsDto()
                        {
                            Field = ex.StackTrace,
                            Code = ex.HResult.ToString(),
                            Message = ex.Source
                        }}
                    }
                };
                result = new SendResult(999, JsonExtensions.SerializeToString(erroResponse, false));
            }

            return result;
        }

        /// <summary>
        /// Uses its own short-lived client with no base address, so the URL must be absolute.
        /// EnsureSuccessStatusCode throws HttpRequestException on any non-success status.
        /// </summary>
        public async Task<byte[]> ReadByteArrayFromUrlAsync(string url)
        {
            using var client = new HttpClient();

            var response = await client.GetAsync(url);

            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsByteArrayAsync();
        }

        /// <summary>
        /// Carries the numeric HTTP status alongside the message. Send throws it on non-success
        /// responses.
        /// </summary>
        public class HttpResponseException : Exception
        {
            public int StatusCode { get; }

            public HttpResponseException(int statusCode, string message) : base(message)
            {
                StatusCode = statusCode;
            }
        }
    }
}
