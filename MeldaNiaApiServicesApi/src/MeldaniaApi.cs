/*
 * HTTP client for the online menu API in which every call goes through EnviarAsync. EnviarAsync
 * joins GetApiUrl with the route, adds a bearer token when the options supply one, sends any body
 * as JSON and wraps the reply in a SingleResponse. Some public methods hand that response back as
 * is, others unwrap it with Modelo and throw ResponseException on failure, and the status update
 * keeps only the success flag. Transport errors from HttpClient are not caught and reach the
 * caller.
 */
using Consumer.CommonObjects.Responses;
using MeldaNia.Common;
using MeldaNia.Dto;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace MeldaNia.ApiServices.Api
{
    /// <summary>
    /// Client of the online menu's own API (menu, opening hours, payment methods and orders of the
    /// logged restaurant). Replies are JSON; a reply with an error status becomes a failed
    /// response carrying the reply's text.
    /// </summary>
    public class MeldaniaApi
    {
        /// <summary>
        /// One HttpClient shared by every instance; the token is set on each request message, not
        /// on the client, so instances with different tokens don't share headers.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        private readonly MeldaniaApiOptions _apiOptions;

        public MeldaniaApi(MeldaniaApiOptions apiOptions)
        {
            _apiOptions = apiOptions;
        }

        /// <summary>
        /// MELDANIA_API_ADDRESS, when set, points the client at another host (a local stand-in).
        /// </summary>
        public static string GetApiUrl()
        {
            // Read on every request, so a change to the variable takes effect on the next call.
            return Environment.GetEnvironmentVariable("MELDANIA_API_ADDRESS") ?? "https://meldania.api.example/api/v1";
        }

        public Task<SingleResponse<bool>> CardapioExiste() => EnviarAsync<bool>(HttpMethod.Get, "mdcardapio/existe");

        public Task<SingleResponse<MdCardapioDto>> ObterCardapioNovo() => EnviarAsync<MdCardapioDto>(HttpMethod.Get, "mdcardapio");

        /// <summary>
        /// Modelo throws ResponseException on an error reply instead of returning an empty list.
        /// </summary>
        public async Task<List<MdHorarioFuncionamentoDto>> ObterHorarioFuncionamentoMd() => Modelo(await EnviarAsync<List<MdHorarioFuncionamentoDto>>(HttpMethod.Get, "mdhorariofuncionamento"));

        public async Task<List<MdMetodoPagamentoDto>> ObterMdMetodosPagamentos() => Modelo(await EnviarAsync<List<MdMetodoPagamentoDto>>(HttpMethod.Get, "mdmetodopagamento"));

        public async Task<MdPedidoDto> ObterPedidoEspecifico(Guid guidPedido) => Modelo(await EnviarAsync<MdPedidoDto>(HttpMethod.Get, $"mdpedido/{guidPedido}"));

        public async Task<ListResponse<MdPedidoDto>> ObterPedidosPorStatusMd(MdPedidoStatusEnum status)
        {
            var resposta = await EnviarAsync<List<MdPedidoDto>>(HttpMethod.Get, $"mdpedido/status/{(int)status}");
            // Copies the model or the error message into a ListResponse, so callers get a failure
            // value instead of an exception.
            return resposta.Success ? new ListResponse<MdPedidoDto>(resposta.Model) : new ListResponse<MdPedidoDto>(false, resposta.ErrorMessage);
        }

        public Task<SingleResponse<int>> ObterPedidoStatus(Guid guidPedido) => EnviarAsync<int>(HttpMethod.Get, $"mdpedido/{guidPedido}/status");

        /// <summary>
        /// Sends the new status of one order; true only when the server accepts it.
        /// </summary>
        public async Task<bool> AtualizarStatusPedidoMd(string guidPedido, MdPedidoStatusEnum status, string observacoes = null, int? codigoPedidoFirebird = null)
        {
            // Guid.Parse throws FormatException for a malformed id before any request is made.
            var pedidoStatus = new MdPedidoStatusDto
            {
                GuidPedido = Guid.Parse(guidPedido),
                CodigoPedidoFirebird = codigoPedidoFirebird,
                CodigoStatus = (int)status,
                Observacoes = observacoes
            };

            // The reply body is read into object and discarded; only the status decides the
            // result.
            return (await EnviarAsync<object>(HttpMethod.Put, "mdpedido/status", pedidoStatus)).Success;
        }

        private static T Modelo<T>(SingleResponse<T> resposta)
        {
            if (!resposta.Success)
                throw new ResponseException(resposta);

            return resposta.Model;
        }

        private async Task<SingleResponse<T>> EnviarAsync<T>(HttpMethod metodo, string rota, object corpo = null)
        {
            using (var mensagem = new HttpRequestMessage(metodo, $"{GetApiUrl()}/{rota}"))
            {
                // The callback is awaited once per request; with no options, no callback or an
                // empty token, the request goes without an Authorization header.
                var token = _apiOptions?.GetAccessTokenCallback == null ? null : await _apiOptions.GetAccessTokenCallback();
                if (!string.IsNullOrEmpty(token))
                    mensagem.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

                if (corpo != null)
                    mensagem.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");

                using (var resposta = await Http.SendAsync(mensagem))
                {
                    var texto = await resposta.Content.ReadAsStringAsync();
                    // The error text is the reply body, or the reason phrase when the body is
                    // blank: a 404 with an empty body gives "Not Found".
                    if (!resposta.IsSuccessStatusCode)
                        return new SingleResponse<T>(false, string.IsNullOrWhiteSpace(texto) ? resposta.ReasonPhrase : texto);

                    // A successful empty body yields default(T): false for CardapioExiste, 0 for
                    // ObterPedidoStatus, and null for DTOs and lists.
                    return new SingleResponse<T>(string.IsNullOrWhiteSpace(texto) ? default(T) : JsonConvert.DeserializeObject<T>(texto));
                }
            }
        }
    }
}
