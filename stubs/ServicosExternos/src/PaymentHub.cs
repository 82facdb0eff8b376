// Stand-in for the PaymentHub API (Pix online) that the PaymentHubClient calls for 040 PixOnlineService, at
// the PaymentHubApi setting (with /api/v2): payment-methods (the methods of an acquirer/provider/type), payments
// (creates a Pix charge with its id and its QR code: a BR Code text and its PNG), payments/{id} and
// payments/{id}/status, payments/{id}/cancel (a pending charge is cancelled, a paid one refunded). Every request
// needs the user and app tokens, and a payment is seen only with the user token that created it. A payment stays
// Pending: only MarcarPago, called by a test in its own process, marks it paid (Confirmed).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using QRCoder;

namespace ServicosExternos
{
    public class PaymentHub : ServicoLocal
    {
        public class Pagamento
        {
            public string Id, UsuarioToken, MetodoId, MetodoNome, ReferenciaId, Descricao, Situacao, TransacaoId, EndToEndId, Autorizacao, TextoQr, ImagemQr;
            public decimal Valor;
        }

        /// <summary>As formas de pagamento da conta: id, nome, adquirente, provedor e tipo.</summary>
        private static readonly string[][] Metodos =
        {
            new[] { "iugu-pix", "Pix", "iugu", "iugu", "pix" },
            new[] { "iugu-cartao", "Cartão de Crédito", "iugu", "iugu", "credit_card" },
        };

        private readonly Dictionary<string, Pagamento> _pagamentos = new Dictionary<string, Pagamento>();

        public PaymentHub(int porta) : base(porta)
        {
        }

        /// <summary>O pagamento pelo id (null se não existe).</summary>
        public Pagamento Consultar(string id)
        {
            lock (this)
                return _pagamentos.TryGetValue(id, out var pagamento) ? pagamento : null;
        }

        /// <summary>O pagador pagou a cobrança pendente (só um teste, no seu processo, chama).</summary>
        public void MarcarPago(string id)
        {
            lock (this)
            {
                var pagamento = _pagamentos[id];
                if (pagamento.Situacao != "Pending")
                    throw new InvalidOperationException("payment is " + pagamento.Situacao);
                pagamento.Situacao = "Confirmed";
                pagamento.EndToEndId = "E00000000" + DateTime.UtcNow.ToString("yyyyMMddHHmm") + pagamento.Id.Substring(0, 11);
                pagamento.Autorizacao = pagamento.Id.Substring(0, 6).ToUpperInvariant();
            }
        }

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var usuario = pedido.Headers["X-User-Token"];
            if (string.IsNullOrEmpty(usuario) || string.IsNullOrEmpty(pedido.Headers["X-App-Token"]))
                return Erro(401, "missing user or app token");

            var partes = pedido.Url.AbsolutePath.TrimEnd('/').Split('/');
            var recurso = Array.IndexOf(partes, "payments");
            if (partes.Last() == "payment-methods" && pedido.HttpMethod == "GET")
                return new Resposta(200, new JArray(Metodos
                    .Where(m => Filtro(pedido, "acquirer", m[2]) && Filtro(pedido, "provider", m[3]) && Filtro(pedido, "type", m[4]))
                    .Select(m => new JObject { ["id"] = m[0], ["name"] = m[1] })).ToString());
            if (recurso < 0)
                return null;
            if (recurso == partes.Length - 1)
                return pedido.HttpMethod == "POST" ? Criar(usuario, JObject.Parse(corpo)) : null;

            if (!_pagamentos.TryGetValue(partes[recurso + 1], out var pagamento) || pagamento.UsuarioToken != usuario)
                return Erro(404, "payment not found");
            var acao = recurso + 2 < partes.Length ? partes[recurso + 2] : null;
            if (acao == null && pedido.HttpMethod == "GET")
                return new Resposta(200, Json(pagamento).ToString());
            if (acao == "status" && pedido.HttpMethod == "GET")
                return new Resposta(200, new JObject { ["id"] = pagamento.Id, ["status"] = pagamento.Situacao }.ToString());
            if (acao == "cancel" && pedido.HttpMethod == "POST")
            {
                // Um Pix pago não se cancela: devolve-se (estorno).
                if (pagamento.Situacao == "Pending")
                    pagamento.Situacao = "Canceled";
                else if (pagamento.Situacao == "Confirmed")
                    pagamento.Situacao = "Refunded";
                return new Resposta(200, new JObject { ["id"] = pagamento.Id, ["status"] = pagamento.Situacao }.ToString());
            }
            return null;
        }

        private static bool Filtro(HttpListenerRequest pedido, string nome, string valor) =>
            string.IsNullOrEmpty(pedido.QueryString[nome]) || string.Equals(pedido.QueryString[nome], valor, StringComparison.OrdinalIgnoreCase);

        private Resposta Criar(string usuario, JObject corpo)
        {
            var metodo = Metodos.FirstOrDefault(m => m[0] == (string)corpo["paymentMethodId"]);
            var valor = (decimal?)corpo["amount"] ?? 0m;
            if (metodo == null)
                return Erro(400, "paymentMethodId not found");
            if (metodo[4] != "pix")
                return Erro(400, "only pix payments are created without a card");
            if (valor <= 0)
                return Erro(400, "amount must be greater than zero");

            // 20 caracteres, o tamanho do número de autorização onde o PDV guarda o id.
            var id = Guid.NewGuid().ToString("N").Substring(0, 20);
            var texto = BrCode(Endereco.Substring(7) + "/pix/v2/cobv/" + id, valor, id);
            var pagamento = new Pagamento
            {
                Id = id,
                UsuarioToken = usuario,
                MetodoId = metodo[0],
                MetodoNome = metodo[1],
                ReferenciaId = (string)corpo["referenceId"],
                Descricao = (string)corpo["description"],
                Valor = valor,
                Situacao = "Pending",
                TransacaoId = Guid.NewGuid().ToString("N"),
                Autorizacao = "",
                TextoQr = texto,
                ImagemQr = Convert.ToBase64String(new PngByteQRCode(new QRCodeGenerator().CreateQrCode(texto, QRCodeGenerator.ECCLevel.M)).GetGraphic(5))
            };
            _pagamentos[id] = pagamento;
            return new Resposta(201, Json(pagamento).ToString());
        }

        private static JObject Json(Pagamento pagamento) => new JObject
        {
            ["id"] = pagamento.Id,
            ["status"] = pagamento.Situacao,
            ["referenceId"] = pagamento.ReferenciaId,
            ["paymentMethodName"] = pagamento.MetodoNome,
            ["amount"] = pagamento.Valor,
            ["details"] = new JObject
            {
                ["authorizationCode"] = pagamento.Autorizacao,
                ["pix"] = new JObject
                {
                    ["pixId"] = pagamento.EndToEndId,
                    ["pixTransactionId"] = pagamento.TransacaoId,
                    ["pixImageInBase64"] = pagamento.ImagemQr
                }
            }
        };

        /// <summary>
        /// O "Pix copia e cola" de uma cobrança dinâmica (BR Code, EMV): a URL da cobrança, o valor, o recebedor, o txid
        /// e o CRC16-CCITT do texto.
        /// </summary>
        private static string BrCode(string url, decimal valor, string txid)
        {
            string Campo(string id, string conteudo) => id + conteudo.Length.ToString("00") + conteudo;
            var texto = Campo("00", "01") + Campo("01", "12")
                + Campo("26", Campo("00", "br.gov.bcb.pix") + Campo("25", url))
                + Campo("52", "0000") + Campo("53", "986") + Campo("54", valor.ToString("0.00", CultureInfo.InvariantCulture))
                + Campo("58", "BR") + Campo("59", "PAYMENTHUB LOCAL") + Campo("60", "SAO PAULO")
                + Campo("62", Campo("05", txid)) + "6304";
            ushort crc = 0xFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(texto))
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return texto + crc.ToString("X4");
        }

        private static Resposta Erro(int status, string mensagem) => new Resposta(status, new JObject { ["message"] = mensagem }.ToString());
    }
}
