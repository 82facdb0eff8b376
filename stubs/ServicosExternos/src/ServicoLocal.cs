// Stand-in base for the outside HTTP services the program calls: one HttpListener on 127.0.0.1 and a port,
// each request read whole and answered by the service that derives from it. No other address is listened on.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace ServicosExternos
{
    public abstract class ServicoLocal : IDisposable
    {
        private readonly HttpListener _servidor = new HttpListener();

        /// <summary>http://127.0.0.1:porta (sem barra no fim)</summary>
        public string Endereco { get; }

        protected ServicoLocal(int porta)
        {
            Endereco = $"http://127.0.0.1:{porta}";
            _servidor.Prefixes.Add(Endereco + "/");
            _servidor.Start();
            Task.Run(Atender);
        }

        /// <summary>
        /// Responde a um pedido: o status e o corpo (JSON, salvo o ContentType devolvido).
        /// </summary>
        protected abstract Resposta Responder(HttpListenerRequest pedido, string corpo);

        private async Task Atender()
        {
            while (_servidor.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _servidor.GetContextAsync(); }
                catch (Exception) { return; }

                Resposta resposta;
                try
                {
                    string corpo;
                    using (var leitor = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        corpo = leitor.ReadToEnd();
                    lock (this)
                        resposta = Responder(ctx.Request, corpo) ?? new Resposta(404, "{\"message\":\"not found\"}");
                }
                catch (Exception ex)
                {
                    resposta = new Resposta(500, Newtonsoft.Json.JsonConvert.SerializeObject(new { message = ex.Message }));
                }

                var bytes = Encoding.UTF8.GetBytes(resposta.Corpo ?? "");
                ctx.Response.StatusCode = resposta.Status;
                ctx.Response.ContentType = resposta.ContentType;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _servidor.Stop();
            _servidor.Close();
        }
    }

    public class Resposta
    {
        public Resposta(int status, string corpo, string contentType = "application/json")
        {
            Status = status;
            Corpo = corpo;
            ContentType = contentType;
        }

        public int Status { get; }
        public string Corpo { get; }
        public string ContentType { get; }
    }
}
