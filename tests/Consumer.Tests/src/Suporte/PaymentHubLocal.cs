// Stand-in for the PaymentHub API (Pix online) used by 040 PixOnlineService through the PaymentHubApi setting.
// Listens on 127.0.0.1 only; every payment it creates stays "Pending" unless the test calls MarcarPago.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Consumer.Tests.Suporte
{
    public sealed class PaymentHubLocal : IDisposable
    {
        private readonly HttpListener _servidor = new HttpListener();
        private readonly ConcurrentDictionary<string, string> _situacoes = new ConcurrentDictionary<string, string>();

        /// <param name="endereco">URL da API como no PaymentHubApi (ex.: http://127.0.0.1:18761/api/v2)</param>
        public PaymentHubLocal(string endereco)
        {
            _servidor.Prefixes.Add(endereco.TrimEnd('/') + "/");
            _servidor.Start();
            Task.Run(Atender);
        }

        public void MarcarPago(string pagamentoId) => _situacoes[pagamentoId] = "Confirmed";

        private async Task Atender()
        {
            while (_servidor.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _servidor.GetContextAsync(); }
                catch (Exception) { return; }

                var partes = ctx.Request.Url.AbsolutePath.TrimEnd('/').Split('/');
                var recurso = Array.IndexOf(partes, "payments");
                var id = recurso >= 0 && partes.Length > recurso + 1 ? partes[recurso + 1] : null;
                var acao = recurso >= 0 && partes.Length > recurso + 2 ? partes[recurso + 2] : null;
                string resposta;
                int status = 200;

                if (ctx.Request.Url.AbsolutePath.EndsWith("/payment-methods"))
                    resposta = "[{\"id\":\"pix-1\",\"name\":\"Pix\"}]";
                else if (ctx.Request.HttpMethod == "POST" && id == null)
                {
                    // 20 caracteres: o id vai para PAGAMENTOS.NUMEROAUTORIZACAOCARTAO (VARCHAR(20)) no pagamento da Comanda.
                    id = Guid.NewGuid().ToString("N").Substring(0, 20);
                    _situacoes[id] = "Pending";
                    resposta = Pagamento(id);
                }
                else if (id == null || !_situacoes.ContainsKey(id))
                {
                    status = 404;
                    resposta = "{\"message\":\"payment not found\"}";
                }
                else if (acao == "cancel")
                {
                    if (_situacoes[id] == "Pending")
                        _situacoes[id] = "Canceled";
                    resposta = $"{{\"id\":\"{id}\",\"status\":\"{_situacoes[id]}\"}}";
                }
                else if (acao == "status")
                    resposta = $"{{\"id\":\"{id}\",\"status\":\"{_situacoes[id]}\"}}";
                else
                    resposta = Pagamento(id);

                var bytes = Encoding.UTF8.GetBytes(resposta);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private string Pagamento(string id) =>
            new JObject
            {
                ["id"] = id,
                ["status"] = _situacoes[id],
                ["referenceId"] = "ref-" + id,
                ["paymentMethodName"] = "Pix",
                ["details"] = new JObject
                {
                    ["authorizationCode"] = _situacoes[id] == "Confirmed" ? "AUT" + id.Substring(0, 6) : "",
                    ["pix"] = new JObject { ["pixId"] = "E2E" + id, ["pixTransactionId"] = "TX" + id, ["pixImageInBase64"] = "iVBORw0KGgo=" }
                }
            }.ToString();

        public void Dispose() => _servidor.Close();
    }
}
