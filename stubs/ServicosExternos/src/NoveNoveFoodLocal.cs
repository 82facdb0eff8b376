// Stand-in for 99Food, both on one port of 127.0.0.1: the vendor's order hub (the store's events, their
// confirmation, and the 99Food token of a store: /api/v1/Events, /api/v1/DidiAuth) and the 99Food open API
// (order details and status changes: /v1/order/order/...). An order enters as a customer's order would:
// POST /pedidos?app_shop_id=<store> with the order's JSON (as 99Food details it), or NovoPedido in-process; the
// customer cancels with POST /pedidos/{order_id}/cancelamento. Each gives the store an event at the hub, which takes
// a valid token of the sign-in API (AutenticacaoLocal); the open API answers only the token the hub issued for the
// order's store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class NoveNoveFoodLocal : ServicoLocal
    {
        private class Pedido
        {
            public JObject Dados;
            public string Loja;
            public string Situacao;
        }

        private class Evento
        {
            public string id, code, fullCode, orderId, merchantId;
            public DateTime createdAt;
        }

        // As situações em que cada ação da loja é aceita, e a situação que ela dá.
        private static readonly Dictionary<string, (string[] de, string para)> Acoes = new Dictionary<string, (string[], string)>
        {
            ["confirm"] = (new[] { "new" }, "confirmed"),
            ["ready"] = (new[] { "confirmed" }, "ready"),
            ["delivered"] = (new[] { "confirmed", "ready" }, "delivered"),
            ["cancel"] = (new[] { "new", "confirmed", "ready" }, "cancelled"),
            ["payConfirm"] = (new[] { "confirmed", "ready", "delivered" }, null),
        };

        private const int ProviderDidi = 9;

        private readonly Dictionary<long, Pedido> _pedidos = new Dictionary<long, Pedido>();
        private readonly List<Evento> _eventos = new List<Evento>();
        private readonly Dictionary<string, long> _lojas = new Dictionary<string, long>();
        private readonly Dictionary<string, (string loja, DateTime validade)> _tokens = new Dictionary<string, (string, DateTime)>();
        // Ids que não se repetem entre execuções do stand-in (a loja guarda os pedidos já recebidos).
        private long _proximoPedido = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;

        public NoveNoveFoodLocal(int porta) : base(porta) { }

        /// <summary>
        /// Pedido de um cliente na loja (app_shop_id) com o JSON do pedido como a 99Food o detalha: recebe
        /// order_id, a loja e a data, e dá à loja o evento orderNew. Devolve o order_id.
        /// </summary>
        public long NovoPedido(string appShopId, string json)
        {
            lock (this)
            {
                var dados = JObject.Parse(json);
                if (!_lojas.TryGetValue(appShopId, out var shopId))
                    _lojas[appShopId] = shopId = 7000001 + _lojas.Count;
                var id = _proximoPedido++;
                dados["order_id"] = id;
                dados["create_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                var loja = dados["shop"] as JObject ?? new JObject();
                loja["shop_id"] = shopId;
                loja["app_shop_id"] = appShopId;
                dados["shop"] = loja;
                _pedidos[id] = new Pedido { Dados = dados, Loja = appShopId, Situacao = "new" };
                NovoEvento(id, "orderNew");
                return id;
            }
        }

        /// <summary>O cliente cancela: evento orderCancel; um pedido entregue ou cancelado não muda.</summary>
        public bool CancelarPedido(long id)
        {
            lock (this)
            {
                if (!_pedidos.TryGetValue(id, out var pedido) || pedido.Situacao == "delivered" || pedido.Situacao == "cancelled")
                    return false;
                pedido.Situacao = "cancelled";
                NovoEvento(id, "orderCancel");
                return true;
            }
        }

        /// <summary>Situação do pedido (new, confirmed, ready, delivered, cancelled), ou null.</summary>
        public string Situacao(long id)
        {
            lock (this)
                return _pedidos.TryGetValue(id, out var pedido) ? pedido.Situacao : null;
        }

        private void NovoEvento(long orderId, string codigo)
        {
            _eventos.Add(new Evento { id = Guid.NewGuid().ToString(), code = codigo, fullCode = codigo, orderId = orderId.ToString(), merchantId = _pedidos[orderId].Loja, createdAt = DateTime.UtcNow });
        }

        private static Resposta Json(int status, object corpo) => new Resposta(status, JsonConvert.SerializeObject(corpo));

        // A API aberta responde 200 com errno (0 é sucesso) e errmsg.
        private static Resposta Api(int errno, string errmsg, object data = null) =>
            Json(200, new { errno, errmsg, requestId = Guid.NewGuid().ToString("N"), time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), data });

        private static string Campo(JObject json, string nome) => (string)json?.GetValue(nome, StringComparison.OrdinalIgnoreCase);

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var caminho = Uri.UnescapeDataString(pedido.Url.AbsolutePath).Trim('/');
            var partes = caminho.Split('/');
            var metodo = pedido.HttpMethod;

            // O cliente (um pedido feito no app da 99Food).
            if (partes[0] == "pedidos" && metodo == "POST")
            {
                if (partes.Length == 1)
                {
                    var loja = pedido.QueryString["app_shop_id"];
                    return string.IsNullOrEmpty(loja) ? Json(400, new { message = "app_shop_id obrigatório" }) : Json(201, new { order_id = NovoPedido(loja, corpo) });
                }
                return partes.Length == 3 && long.TryParse(partes[1], out var cancelado) && partes[2] == "cancelamento" && CancelarPedido(cancelado)
                    ? new Resposta(202, "")
                    : Json(404, new { message = "Pedido não encontrado ou já encerrado" });
            }

            // Hub de pedidos: com o token do Consumer.
            if (caminho.StartsWith("api/v1/"))
            {
                if (!AutenticacaoLocal.TokenValido(pedido.Headers["authorization"]))
                    return Json(401, new { title = "Não autorizado", error = "unauthorized" });
                var dados = string.IsNullOrEmpty(corpo) ? new JObject() : JObject.Parse(corpo);

                if (caminho == "api/v1/Events/GetEvents" && metodo == "POST")
                {
                    var loja = Campo(dados, "MerchantID");
                    return Json(200, Campo(dados, "ProviderID") != ProviderDidi.ToString() ? new List<Evento>() : _eventos.Where(e => e.merchantId == loja).ToList());
                }

                if (caminho == "api/v1/Events/ConfirmEvent" && metodo == "POST")
                {
                    var id = Campo(dados, "EventID");
                    return _eventos.RemoveAll(e => e.id == id && e.merchantId == Campo(dados, "MerchantID")) > 0
                        ? Json(200, new { eventID = id })
                        : Json(404, new { message = "Evento não encontrado" });
                }

                // O token da 99Food da loja (appShopId), que a API aberta pede em cada chamada.
                if ((caminho == "api/v1/DidiAuth/Authorize" && metodo == "POST") || (caminho == "api/v1/DidiAuth/Refresh" && metodo == "PUT"))
                {
                    var loja = Campo(dados, "appShopId");
                    if (string.IsNullOrEmpty(loja))
                        return Json(400, new { error = "10101", title = "This shop does not have auth_token." });
                    foreach (var antigo in _tokens.Where(t => t.Value.loja == loja).Select(t => t.Key).ToList())
                        _tokens.Remove(antigo);
                    var token = Guid.NewGuid().ToString("N");
                    var validade = DateTime.UtcNow.AddHours(2);
                    _tokens[token] = (loja, validade);
                    return Json(200, new { accessToken = token, tokenExpirationTime = new DateTimeOffset(validade).ToUnixTimeSeconds() });
                }

                return Json(404, new { message = "Recurso não encontrado" });
            }

            // API aberta da 99Food: pedidos da loja do token.
            if (partes.Length == 4 && caminho.StartsWith("v1/order/order/"))
            {
                if (!_tokens.TryGetValue(pedido.QueryString["auth_token"] ?? "", out var token))
                    return Api(10100, "Get auth_token failed.");
                if (token.validade < DateTime.UtcNow)
                    return Api(10102, "auth_token has expired. Please refresh it.");
                if (!long.TryParse(pedido.QueryString["order_id"], out var id) || !_pedidos.TryGetValue(id, out var pedidoDidi) || pedidoDidi.Loja != token.loja)
                    return Api(10002, "Parameter error.");

                if (partes[3] == "detail" && metodo == "GET")
                    return Api(0, "ok", pedidoDidi.Dados);
                if (metodo != "POST" || !Acoes.TryGetValue(partes[3], out var acao))
                    return Json(404, new { message = "Recurso não encontrado" });
                if (!acao.de.Contains(pedidoDidi.Situacao))
                    return Api(10001, $"Order status {pedidoDidi.Situacao} does not allow {partes[3]}.");
                pedidoDidi.Situacao = acao.para ?? pedidoDidi.Situacao;
                return Api(0, "ok", true);
            }

            return Json(404, new { message = "Recurso não encontrado" });
        }
    }
}
