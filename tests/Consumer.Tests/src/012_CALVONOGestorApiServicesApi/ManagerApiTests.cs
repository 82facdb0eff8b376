using CALVONO.Gestor.ApiServices.Api;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.GestorApiServicesApi
{
    public class ManagerApiTests
    {
        /// <summary>
        /// Answers one request of the manager API on 127.0.0.1 and returns the path asked for and
        /// what the call gave back.
        /// </summary>
        private static async Task<(string caminho, DateTime? hora)> HoraDoServidor(int status, string corpo)
        {
            var porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            var prefixo = $"http://127.0.0.1:{((IPEndPoint)porta.LocalEndpoint).Port}/api/v1/";
            porta.Stop();

            using (var servidor = new HttpListener())
            {
                servidor.Prefixes.Add(prefixo);
                servidor.Start();
                var atendimento = Task.Run(async () =>
                {
                    var ctx = await servidor.GetContextAsync();
                    var bytes = Encoding.UTF8.GetBytes(corpo);
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                    return ctx.Request.Url.AbsolutePath;
                });

                Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", prefixo.TrimEnd('/'));
                try
                {
                    var hora = await new ManagerApi(new ManagerApiOptions()).GetCurrentDateTimeFromServerAsync();
                    return (await atendimento, hora);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", null);
                }
            }
        }

        [Fact]
        public async Task HoraDoServidorVemDoServicoConfigurado()
        {
            var (caminho, hora) = await HoraDoServidor(200, "\"2026-03-10T12:30:00\"");

            Assert.Equal("/api/v1/utils/get-current-datetime", caminho);
            Assert.Equal(new DateTime(2026, 3, 10, 12, 30, 0), hora);
        }

        [Fact]
        public async Task ErroDoServidorNaoDaHora()
        {
            var (_, hora) = await HoraDoServidor(500, "\"2026-03-10T12:30:00\"");

            Assert.Null(hora);
        }

        [Fact]
        public void SemConfiguracaoFicaOHostDoProprioCodigo()
        {
            Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", null);

            Assert.Equal(ManagerApiConfig.GetApiSettingsProduction().ManagerApiAddress, ManagerApiConfig.GetApiSettings().ManagerApiAddress);
        }
    }
}
