using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Consumer.Tests.Suporte
{
    /// <summary>
    /// Answers one HTTP request on 127.0.0.1 with the given status and JSON body, and keeps what
    /// was asked (method, path and query, Authorization header, body).
    /// </summary>
    public sealed class ServidorHttpLocal : IDisposable
    {
        private readonly HttpListener _servidor = new HttpListener();
        private readonly Task<(string metodo, string url, string autorizacao, string corpo)> _atendimento;

        public string Endereco { get; }

        public ServidorHttpLocal(int status, string resposta, string caminho = "/api/v1")
        {
            var porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            Endereco = $"http://127.0.0.1:{((IPEndPoint)porta.LocalEndpoint).Port}{caminho}";
            porta.Stop();

            _servidor.Prefixes.Add(Endereco + "/");
            _servidor.Start();
            _atendimento = Task.Run(async () =>
            {
                var ctx = await _servidor.GetContextAsync();
                string corpo;
                using (var leitor = new System.IO.StreamReader(ctx.Request.InputStream))
                    corpo = leitor.ReadToEnd();
                var bytes = Encoding.UTF8.GetBytes(resposta);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
                return (ctx.Request.HttpMethod, ctx.Request.Url.PathAndQuery, ctx.Request.Headers["Authorization"], corpo);
            });
        }

        public Task<(string metodo, string url, string autorizacao, string corpo)> Pedido => _atendimento;

        public void Dispose() => _servidor.Close();
    }
}
