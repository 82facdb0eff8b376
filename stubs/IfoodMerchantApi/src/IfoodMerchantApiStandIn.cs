// Stand-in for the iFood merchant API (merchant-api host) used by the tests: an HTTP listener on
// 127.0.0.1 that answers each "METHOD path" with the status and body a test sets, and records
// every request it receives.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace IfoodMerchantApi
{
    public class IfoodMerchantApiStandIn : IDisposable
    {
        public class Pedido
        {
            public string Metodo { get; set; }
            public string Caminho { get; set; }
            public string Autorizacao { get; set; }
            public string Corpo { get; set; }
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, Tuple<int, string>> _respostas = new ConcurrentDictionary<string, Tuple<int, string>>();

        public string Url { get; }
        public ConcurrentQueue<Pedido> Recebidos { get; private set; } = new ConcurrentQueue<Pedido>();

        public IfoodMerchantApiStandIn()
        {
            var porta = PortaLivre();
            Url = $"http://127.0.0.1:{porta}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(Atender);
        }

        /// <summary>
        /// Resposta para "GET order/v1.0/orders/1"; um caminho sem resposta definida recebe 404.
        /// </summary>
        public void Responder(string metodo, string caminho, int status, string corpo = "")
            => _respostas[metodo + " " + caminho.TrimStart('/')] = Tuple.Create(status, corpo);

        /// <summary>
        /// Esquece os pedidos recebidos e as respostas definidas.
        /// </summary>
        public void Limpar()
        {
            Recebidos = new ConcurrentQueue<Pedido>();
            _respostas.Clear();
        }

        private static int PortaLivre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        private async Task Atender()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                string corpo;
                using (var leitor = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    corpo = leitor.ReadToEnd();
                var caminho = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
                Recebidos.Enqueue(new Pedido { Metodo = ctx.Request.HttpMethod, Caminho = caminho, Autorizacao = ctx.Request.Headers["Authorization"], Corpo = corpo });

                var resposta = _respostas.TryGetValue(ctx.Request.HttpMethod + " " + caminho, out var r) ? r : Tuple.Create(404, "{\"code\":\"NotFound\"}");
                var bytes = Encoding.UTF8.GetBytes(resposta.Item2 ?? "");
                ctx.Response.StatusCode = resposta.Item1;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
