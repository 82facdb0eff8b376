// Stand-in for the iFood merchant API (authentication user code, merchants, order events and orders) and for the
// vendor's iFood gateway (authorization and refresh of the iFood token), both on one port of 127.0.0.1.
// A store enters with POST /lojas {"id","name"} (or NovaLoja in-process); an order enters as a customer's order
// would: POST /pedidos with the order's JSON (merchant.id names the store), or NovoPedido in-process; the customer
// cancels with POST /pedidos/{id}/cancelamento. Polling, acknowledgement, order details and status changes (confirm,
// ready, dispatch, cancellation) then work on the orders it holds, each change adding its event. The merchant API answers only tokens the gateway issued; the gateway takes a valid
// token of the sign-in API (AutenticacaoLocal).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class IfoodLocal : ServicoLocal
    {
        private class Pedido
        {
            public JObject Dados;
            public string Situacao;
        }

        private class Evento
        {
            public string id, code, fullCode, orderId, merchantId, salesChannel = "IFOOD";
            public DateTime createdAt;
        }

        // As situações em que cada ação do lojista é aceita, e a situação e o evento que ela dá.
        private static readonly Dictionary<string, string[]> Transicoes = new Dictionary<string, string[]>
        {
            ["confirm"] = new[] { "PLACED" },
            ["startPreparation"] = new[] { "CONFIRMED" },
            ["readyToPickup"] = new[] { "CONFIRMED" },
            ["dispatch"] = new[] { "CONFIRMED", "READY_TO_PICKUP" },
            ["requestCancellation"] = new[] { "PLACED", "CONFIRMED", "READY_TO_PICKUP", "DISPATCHED" },
        };

        private static readonly Dictionary<string, (string situacao, string code, string fullCode)> Resultados = new Dictionary<string, (string, string, string)>
        {
            ["confirm"] = ("CONFIRMED", "CFM", "CONFIRMED"),
            ["startPreparation"] = ("CONFIRMED", "PRS", "PREPARATION_STARTED"),
            ["readyToPickup"] = ("READY_TO_PICKUP", "RTP", "READY_TO_PICKUP"),
            ["dispatch"] = ("DISPATCHED", "DSP", "DISPATCHED"),
            ["requestCancellation"] = ("CANCELLED", "CAN", "CANCELLED"),
        };

        private readonly Dictionary<string, Pedido> _pedidos = new Dictionary<string, Pedido>();
        private readonly List<Evento> _eventos = new List<Evento>();
        private readonly Dictionary<string, string> _lojas = new Dictionary<string, string>();
        private readonly Dictionary<string, DateTime> _ultimoPolling = new Dictionary<string, DateTime>();
        // userCode -> código de autorização que a página de vínculo mostra; código -> verificador do userCode.
        private readonly Dictionary<string, string> _codigosUsuario = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _autorizacoes = new Dictionary<string, string>();
        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private int _displayId = 1000;

        public IfoodLocal(int porta) : base(porta) { }

        /// <summary>
        /// Pedido de um cliente (JSON de pedido do iFood, merchant.id obrigatório): recebe id, displayId e a data,
        /// fica PLACED e gera o evento PLACED. Devolve o id.
        /// </summary>
        public string NovoPedido(string json)
        {
            lock (this)
            {
                var dados = JObject.Parse(json);
                var loja = (string)dados.SelectToken("merchant.id");
                if (string.IsNullOrEmpty(loja))
                    throw new ArgumentException("merchant.id");

                var id = Guid.NewGuid().ToString();
                dados["id"] = id;
                dados["displayId"] = (++_displayId).ToString();
                dados["createdAt"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                if (dados["salesChannel"] == null)
                    dados["salesChannel"] = "IFOOD";
                if (!_lojas.ContainsKey(loja))
                    _lojas[loja] = (string)dados.SelectToken("merchant.name") ?? loja;
                _pedidos[id] = new Pedido { Dados = dados, Situacao = "PLACED" };
                NovoEvento(id, "PLC", "PLACED");
                return id;
            }
        }

        /// <summary>Uma loja no iFood (id do merchant e nome), como o cadastro do lojista a cria.</summary>
        public void NovaLoja(string id, string nome)
        {
            lock (this)
                _lojas[id] = nome;
        }

        /// <summary>
        /// O cliente cancela: o pedido fica CANCELLED com o seu evento; um pedido já concluído ou cancelado não muda.
        /// </summary>
        public bool CancelarPedido(string id)
        {
            lock (this)
            {
                if (!_pedidos.TryGetValue(id, out var pedido) || pedido.Situacao == "CANCELLED" || pedido.Situacao == "CONCLUDED")
                    return false;
                pedido.Situacao = "CANCELLED";
                NovoEvento(id, "CAN", "CANCELLED");
                return true;
            }
        }

        /// <summary>Situação do pedido no iFood (PLACED, CONFIRMED, DISPATCHED...), ou null.</summary>
        public string Situacao(string id)
        {
            lock (this)
                return _pedidos.TryGetValue(id, out var pedido) ? pedido.Situacao : null;
        }

        private void NovoEvento(string orderId, string code, string fullCode)
        {
            _eventos.Add(new Evento
            {
                id = Guid.NewGuid().ToString(),
                code = code,
                fullCode = fullCode,
                orderId = orderId,
                merchantId = (string)_pedidos[orderId].Dados.SelectToken("merchant.id"),
                createdAt = DateTime.UtcNow
            });
        }

        private static Resposta Json(int status, object corpo) => new Resposta(status, JsonConvert.SerializeObject(corpo));

        private static Resposta Erro(int status, string codigo, string mensagem) => Json(status, new { code = codigo, message = mensagem });

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var caminho = Uri.UnescapeDataString(pedido.Url.AbsolutePath).Trim('/');
            var partes = caminho.Split('/');
            var metodo = pedido.HttpMethod;

            // O cadastro de uma loja ({"id","name"}) e o cliente (um pedido feito no app do iFood).
            if (caminho == "lojas" && metodo == "POST")
            {
                var loja = JObject.Parse(corpo);
                NovaLoja((string)loja["id"], (string)loja["name"]);
                return new Resposta(201, "");
            }
            if (partes[0] == "pedidos" && metodo == "POST")
            {
                if (partes.Length == 1)
                {
                    var id = NovoPedido(corpo);
                    return Json(201, new { id, displayId = (string)_pedidos[id].Dados["displayId"] });
                }
                return partes.Length == 3 && partes[2] == "cancelamento" && CancelarPedido(partes[1]) ? new Resposta(202, "") : Erro(404, "NotFound", "Pedido não encontrado ou já encerrado");
            }

            // A página de vínculo que o lojista abre (verificationUrlComplete): mostra o código de autorização.
            if (caminho == "authorize" && metodo == "GET")
            {
                return _codigosUsuario.TryGetValue(pedido.QueryString["userCode"] ?? "", out var autorizacao) && _autorizacoes.ContainsKey(autorizacao)
                    ? new Resposta(200, autorizacao, "text/plain")
                    : new Resposta(404, "Código de vínculo não encontrado", "text/plain");
            }

            if (caminho == "authentication/v1.0/oauth/userCode" && metodo == "POST")
            {
                var clientId = System.Web.HttpUtility.ParseQueryString(corpo)["clientId"];
                if (string.IsNullOrEmpty(clientId))
                    return Json(400, new { error = new { code = "BadRequest", message = "clientId obrigatório" } });
                var userCode = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                var verificador = Guid.NewGuid().ToString("N");
                var codigoAutorizacao = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
                _codigosUsuario[userCode] = codigoAutorizacao;
                _autorizacoes[codigoAutorizacao] = verificador;
                return Json(200, new
                {
                    userCode,
                    authorizationCodeVerifier = verificador,
                    verificationUrl = Endereco + "/authorize",
                    verificationUrlComplete = Endereco + "/authorize?userCode=" + userCode,
                    expiresIn = 600
                });
            }

            // Gateway do iFood: troca o código de autorização (com o seu verificador) ou o refresh token pelos tokens.
            if ((caminho == "authorization" || caminho == "refresh") && metodo == "POST")
            {
                if (!AutenticacaoLocal.TokenValido(pedido.Headers["authorization"]))
                    return Json(401, new { title = "Não autorizado", error = "unauthorized" });
                var dados = JObject.Parse(corpo);
                if (caminho == "authorization")
                {
                    var codigo = (string)dados["authorizationCode"] ?? "";
                    if (!_autorizacoes.TryGetValue(codigo, out var verificador) || verificador != (string)dados["authorizationCodeVerifier"])
                        return Json(400, new { title = "Autorização sem sucesso", error = "invalid_grant", description = "Código de autorização inválido" });
                    _autorizacoes.Remove(codigo);
                }
                else if (!_refreshTokens.Remove((string)dados["refreshToken"] ?? ""))
                    return Json(400, new { title = "Refresh sem sucesso", error = "invalid_grant", description = "Refresh token inválido" });

                var token = Guid.NewGuid().ToString("N");
                var refresh = Guid.NewGuid().ToString("N");
                _tokens[token] = DateTime.UtcNow.AddHours(6);
                _refreshTokens.Add(refresh);
                return Json(200, new { accessToken = token, refreshToken = refresh, expiresIn = 21600 });
            }

            // API de lojistas: só com um token emitido pelo gateway.
            var autorizacaoHttp = pedido.Headers["Authorization"] ?? "";
            if (!autorizacaoHttp.StartsWith("Bearer ") || !_tokens.TryGetValue(autorizacaoHttp.Substring(7), out var validade) || validade < DateTime.UtcNow)
                return Erro(401, "Unauthorized", "Token inválido ou expirado");

            if (caminho == "order/v1.0/events:polling" && metodo == "GET")
            {
                var lojas = (pedido.Headers["x-polling-merchants"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToList();
                foreach (var loja in lojas.Where(_lojas.ContainsKey))
                    _ultimoPolling[loja] = DateTime.UtcNow;
                return Json(200, _eventos.Where(e => lojas.Count == 0 || lojas.Contains(e.merchantId)).ToList());
            }

            if (caminho == "order/v1.0/events/acknowledgment" && metodo == "POST")
            {
                var ids = JArray.Parse(corpo).Select(e => (string)e["id"]).ToList();
                _eventos.RemoveAll(e => ids.Contains(e.id));
                return new Resposta(202, "");
            }

            if (partes.Length >= 4 && caminho.StartsWith("order/v1.0/orders/"))
            {
                if (!_pedidos.TryGetValue(partes[3], out var pedidoIfood))
                    return Erro(404, "NotFound", "Pedido não encontrado");
                if (partes.Length == 4 && metodo == "GET")
                    return new Resposta(200, pedidoIfood.Dados.ToString(Formatting.None));
                var acao = partes.Length == 5 ? partes[4] : "";
                if (metodo != "POST" || !Transicoes.ContainsKey(acao))
                    return Erro(404, "NotFound", "Operação não encontrada");
                if (!Transicoes[acao].Contains(pedidoIfood.Situacao))
                    return Erro(400, "BadRequest", $"O pedido está {pedidoIfood.Situacao}: {acao} não é aceito");
                pedidoIfood.Situacao = Resultados[acao].situacao;
                NovoEvento(partes[3], Resultados[acao].code, Resultados[acao].fullCode);
                return new Resposta(202, "");
            }

            if (partes.Length >= 3 && caminho.StartsWith("merchant/v1.0/merchants") && metodo == "GET")
            {
                if (partes.Length == 3)
                    return Json(200, _lojas.Select(l => new { id = l.Key, name = l.Value, corporateName = l.Value }));
                if (!_lojas.TryGetValue(partes[3], out var nome))
                    return Erro(404, "NotFound", "Loja não encontrada");
                if (partes.Length == 4)
                    return Json(200, new { id = partes[3], name = nome, corporateName = nome });
                if (partes.Length == 5 && partes[4] == "status")
                {
                    // A loja está conectada enquanto o PDV consulta os seus eventos (nos últimos 30 segundos).
                    var conectada = _ultimoPolling.TryGetValue(partes[3], out var ultimo) && DateTime.UtcNow - ultimo < TimeSpan.FromSeconds(30);
                    return Json(200, new[]
                    {
                        new
                        {
                            operation = "DELIVERY",
                            salesChannel = "IFOOD",
                            available = conectada,
                            state = conectada ? "OK" : "CLOSED",
                            message = new { title = conectada ? "Loja aberta" : "Loja fechada" },
                            validations = new[] { new { id = "is-connected", code = "is-connected", state = conectada ? "OK" : "ERROR", message = new { title = conectada ? "Conectada" : "Sem conexão" } } }
                        }
                    });
                }
            }

            return Erro(404, "NotFound", "Recurso não encontrado");
        }
    }
}
