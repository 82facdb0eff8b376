/*
 * Sends form-encoded POST and plain GET requests with an optional Basic authorization header and
 * returns the response body as UTF-8 text. Each request has a core overload that takes a TimeSpan,
 * catches every exception, logs it with the start time and returns a SingleResponse. A matching
 * wrapper fixes the timeout and rethrows on failure. A query-string overload builds on the GET
 * wrapper, and the stream variant returns the body without catching anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;

namespace MelvoLix
{
    public class ServicoHttp
    {
        /// <summary>
        /// Null when the parameterless constructor is used; every log call goes through ?. so
        /// logging is then skipped.
        /// </summary>
        private readonly ILogger logger = null;
        
        public ServicoHttp() { }
        public ServicoHttp(ILogger logger) : this() {
            this.logger = logger;
        }

        public async Task<string> EnviarPostAsync(string autorizacao, string url, KeyValuePair<string, string>[] chavesValores)
        {
            // 200000 ms is 200 seconds.
            var timeout = TimeSpan.FromMilliseconds(200000);
            var retorno = await EnviarPostAsync(autorizacao, url, chavesValores, timeout);
            // The stored exception is rethrown so callers see its own type, e.g.
            // HttpRequestException for a 404; only when none is stored is a plain Exception built
            // from ErrorMessage.
            if (!retorno.Success)
            {
                if (retorno.Exception != null)
                    throw retorno.Exception;
                else
                    throw new Exception(retorno.ErrorMessage);
            }
                
            return retorno.Model;
        }

        public async Task<SingleResponse<string>> EnviarPostAsync(string autorizacao, string url
            , KeyValuePair<string, string>[] chavesValores, TimeSpan timeout)
        {
            SingleResponse<string> resposta;
            // Taken before the request so the failure log shows when the call began, which can be
            // compared with the timeout.
            var iniciadoem = DateTime.Now;
            try
            {
                // A new client per call, so the timeout and Authorization header belong to this
                // request alone.
                HttpClient client = new HttpClient()
                {
                    Timeout = timeout,
                };

                // autorizacao is sent unchanged as the Basic credential; a null or empty value
                // sends no Authorization header.
                if (!string.IsNullOrEmpty(autorizacao))
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", autorizacao);

                // Keys and values are encoded separately and joined as key=value with '&': pairs
                // ("a b","x&y") and ("c","1") give "a+b=x%26y&c=1"; an empty array gives an empty
                // body.
                var ienu = (from i in chavesValores
                            select WebUtility.UrlEncode(i.Key) + "=" + WebUtility.UrlEncode(i.Value));

                var requestContent = new StringContent(string.Join("&", ienu), null, "application/x-www-form-urlencoded");
                var response = await client.PostAsync(url, requestContent);

                // A non-2xx status throws HttpRequestException, which the first catch handles; a
                // timeout throws a different exception and reaches the general catch.
                response.EnsureSuccessStatusCode();
                var contentBytes = await response.Content.ReadAsByteArrayAsync();
                // Decoded as UTF-8 whatever charset the response declares.
                var responseString = System.Text.Encoding.UTF8.GetString(contentBytes, 0, contentBytes.Length);
                resposta = new SingleResponse<string>(true, "Envio realizado")
                {
                    Model = responseString
                };
            }
            catch (HttpRequestException ex)
            {
                logger?.WriteInfo($"Iniciado em: {iniciadoem}");
                logger?.WriteException(ex);
                resposta = new SingleResponse<string>(ex);
            }
            catch (Exception ex)
            {
                logger?.WriteInfo($"Iniciado em: {iniciadoem}");
                logger?.WriteException(ex);
                resposta = new SingleResponse<string>(ex, "Ocorreu um erro ao realizar a operação 'EnviarPostAsync'");
            }
            return resposta;
        }

        public async Task<string> EnviarGetAsync(string autorizacao, string url)
        {
            var timeout = TimeSpan.FromMilliseconds(200000);
            var retorno = await EnviarGetAsync(autorizacao, url, timeout);
            if (!retorno.Success)
            {
                if (retorno.Exception != null)
                    throw retorno.Exception;
                else
                    throw new Exception(retorno.ErrorMessage);
            }

            return retorno.Model;
        }

        public async Task<SingleResponse<string>> EnviarGetAsync(string autorizacao, string url, TimeSpan timeout)
        {
            var iniciadoem = DateTime.Now;
            SingleResponse<string> resposta;
            try
            {
                HttpClient client = new HttpClient()
                {
                    Timeout = timeout
                };

                if (!string.IsNullOrEmpty(autorizacao))
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", autorizacao);

                HttpResponseMessage response = await client.GetAsync(url);

                response.EnsureSuccessStatusCode();
                var contentBytes = await response.Content.ReadAsByteArrayAsync();
                var responseString = System.Text.Encoding.UTF8.GetString(contentBytes, 0, contentBytes.Length);
                resposta = new SingleResponse<string>(true, "Envio realizado")
                {
                    Model = responseString
                };
            }
            catch (HttpRequestException ex1)
            {
                logger?.WriteInfo($"Iniciado em: {iniciadoem}");
                logger?.WriteException(ex1);
                resposta = new SingleResponse<string>(ex1);
            }
            catch (Exception ex)
            {
                logger?.WriteInfo($"Iniciado em: {iniciadoem}");
                logger?.WriteException(ex);
                resposta = new SingleResponse<string>(ex, "Ocorreu um erro ao realizar a operação 'EnviarGetAsync'");
            }
            return resposta;
        }

        /// <summary>
        /// parametros is appended unencoded after '?': url "x" with "a=1&amp;b=2" gives
        /// "x?a=1&amp;b=2", so callers must encode values and pass a url without its own query.
        /// </summary>
        public async Task<string> EnviarGetAsync(string autorizacao, string url, string parametros)
        {
            var urlCompleta = $"{url}?{parametros}";

            return await EnviarGetAsync(autorizacao, urlCompleta);
        }

        /// <summary>
        /// Here the Authorization header is set even for an empty autorizacao and nothing is
        /// caught, so status and network failures reach the caller as exceptions; the caller reads
        /// the returned body stream.
        /// </summary>
        public async Task<System.IO.Stream> EnviarGetStreamAsync(string autorizacao, string url)
        {
            HttpClient client = new HttpClient()
            {
                Timeout = TimeSpan.FromMilliseconds(200000),
                DefaultRequestHeaders =
                    {
                        Authorization = new AuthenticationHeaderValue("Basic", autorizacao)
                    }
            };

            HttpResponseMessage response = await client.GetAsync(url);

            response.EnsureSuccessStatusCode();
            var contentStream = await response.Content.ReadAsStreamAsync();

            return contentStream;
        }
    }
}
