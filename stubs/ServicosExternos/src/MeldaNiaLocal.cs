// Stand-in for the online-menu service on one port of 127.0.0.1, under /api/v1: its order API (mdpedido: an order,
// its status, the orders of a status, status changes) and its polling API (polling, polling/ack). An order enters as
// a customer's order would: POST /pedidos with the order's JSON (MdPedidoDto), or NovoPedido in-process; it waits for
// acceptance (status 3) and is handed out by polling until the package holding it is acknowledged. Every /api/v1
// call needs a valid token of the sign-in API (AutenticacaoLocal).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class MeldaNiaLocal : ServicoLocal
    {
        // MdPedidoStatusEnum: 3 aguardando aceite; entregue, cancelado e expirado não mudam mais.
        private const int AguardandoAceite = 3;
        private static readonly int[] Encerrados = { 7, 8, 9 };

        private class Pedido
        {
            public JObject Dados;
            public bool Entregue;
        }

        private readonly Dictionary<Guid, Pedido> _pedidos = new Dictionary<Guid, Pedido>();
        private readonly Dictionary<string, List<Guid>> _pacotes = new Dictionary<string, List<Guid>>();
        // Códigos que não se repetem entre execuções do stand-in (a loja guarda os pedidos já recebidos).
        private long _proximoCodigo = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public MeldaNiaLocal(int porta) : base(porta) { }

        /// <summary>
        /// Pedido de um cliente no cardápio online (JSON de MdPedidoDto): recebe Codigo, CodigoGuid, a data e o
        /// status 3 (aguardando aceite). Devolve o CodigoGuid.
        /// </summary>
        public Guid NovoPedido(string json)
        {
            lock (this)
            {
                var dados = JObject.Parse(json);
                var guid = Guid.NewGuid();
                // Horário de Brasília, sem fuso (o PDV o converte para o horário local).
                var agora = DateTime.SpecifyKind(DateTime.UtcNow.AddHours(-3), DateTimeKind.Unspecified);
                dados["Codigo"] = _proximoCodigo++;
                dados["CodigoGuid"] = guid;
                dados["CodigoStatus"] = AguardandoAceite;
                dados["DataInsert"] = agora;
                dados["DataEfetuado"] = agora;
                _pedidos[guid] = new Pedido { Dados = dados };
                return guid;
            }
        }

        /// <summary>Status do pedido (MdPedidoStatusEnum), ou null.</summary>
        public int? Status(Guid guid)
        {
            lock (this)
                return _pedidos.TryGetValue(guid, out var pedido) ? (int?)pedido.Dados["CodigoStatus"] : null;
        }

        /// <summary>Código do pedido local que a loja informou ao aceitar.</summary>
        public int? CodigoPedidoLocal(Guid guid)
        {
            lock (this)
                return _pedidos.TryGetValue(guid, out var pedido) ? (int?)pedido.Dados["CodigoPedidoFirebird"] : null;
        }

        private static Resposta Json(int status, object corpo) => new Resposta(status, JsonConvert.SerializeObject(corpo));

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var caminho = Uri.UnescapeDataString(pedido.Url.AbsolutePath).Trim('/');
            var metodo = pedido.HttpMethod;

            // O cliente (um pedido feito no cardápio online).
            if (caminho == "pedidos" && metodo == "POST")
            {
                var guid = NovoPedido(corpo);
                return Json(201, new { CodigoGuid = guid, Codigo = (long)_pedidos[guid].Dados["Codigo"] });
            }

            if (!caminho.StartsWith("api/v1/"))
                return Json(404, new { message = "Recurso não encontrado" });
            if (!AutenticacaoLocal.TokenValido(pedido.Headers["Authorization"]))
                return Json(401, new { message = "Token inválido ou expirado" });
            var partes = caminho.Substring("api/v1/".Length).Split('/');

            if (partes[0] == "polling")
            {
                if (partes.Length == 1 && metodo == "POST")
                {
                    var pendentes = _pedidos.Where(p => !p.Value.Entregue && (int)p.Value.Dados["CodigoStatus"] == AguardandoAceite).Select(p => p.Key).ToList();
                    string pacote = null;
                    if (pendentes.Count > 0)
                        _pacotes[pacote = Guid.NewGuid().ToString("N")] = pendentes;
                    return Json(200, new
                    {
                        pollingPackageId = pacote,
                        opened = true,
                        orders = pendentes.Select(g => new { id = g.ToString(), totalAmount = (decimal?)_pedidos[g].Dados["ValorItens"] ?? 0, createdAt = (DateTime)_pedidos[g].Dados["DataInsert"] })
                    });
                }
                if (partes.Length == 2 && partes[1] == "ack" && metodo == "DELETE")
                {
                    var pacote = (string)JObject.Parse(corpo).GetValue("pollingPackageId", StringComparison.OrdinalIgnoreCase) ?? "";
                    if (!_pacotes.TryGetValue(pacote, out var guids))
                        return Json(404, new { message = "Pacote não encontrado" });
                    _pacotes.Remove(pacote);
                    guids.ForEach(g => _pedidos[g].Entregue = true);
                    return Json(200, new { });
                }
            }

            if (partes[0] == "mdpedido")
            {
                if (partes.Length == 3 && partes[1] == "status" && metodo == "GET" && int.TryParse(partes[2], out var status))
                    return new Resposta(200, new JArray(_pedidos.Values.Where(p => (int)p.Dados["CodigoStatus"] == status).Select(p => p.Dados)).ToString(Formatting.None));

                if (partes.Length == 2 && partes[1] == "status" && metodo == "PUT")
                {
                    var mudanca = JObject.Parse(corpo);
                    if (!Guid.TryParse((string)mudanca["GuidPedido"], out var guidMudanca) || !_pedidos.TryGetValue(guidMudanca, out var alterado))
                        return Json(404, new { message = "Pedido não encontrado" });
                    var atual = (int)alterado.Dados["CodigoStatus"];
                    if (Encerrados.Contains(atual))
                        return Json(409, new { message = $"O pedido está encerrado (status {atual})" });
                    alterado.Dados["CodigoStatus"] = mudanca["CodigoStatus"];
                    if (mudanca["CodigoPedidoFirebird"]?.Type == JTokenType.Integer)
                        alterado.Dados["CodigoPedidoFirebird"] = mudanca["CodigoPedidoFirebird"];
                    return new Resposta(200, "");
                }

                if (partes.Length >= 2 && Guid.TryParse(partes[1], out var guid) && metodo == "GET")
                {
                    if (!_pedidos.TryGetValue(guid, out var lido))
                        return Json(404, new { message = "Pedido não encontrado" });
                    if (partes.Length == 2)
                        return new Resposta(200, lido.Dados.ToString(Formatting.None));
                    if (partes.Length == 3 && partes[2] == "status")
                        return new Resposta(200, ((int)lido.Dados["CodigoStatus"]).ToString());
                }
            }

            return Json(404, new { message = "Recurso não encontrado" });
        }
    }
}
