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
        private static int PortaLivre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        [Fact]
        public async Task HoraDoServidorVemDoServicoConfigurado()
        {
            var prefixo = $"http://127.0.0.1:{PortaLivre()}/api/v1/";
            using (var servidor = new HttpListener())
            {
                servidor.Prefixes.Add(prefixo);
                servidor.Start();
                string caminho = null;
                var atendimento = Task.Run(async () =>
                {
                    var ctx = await servidor.GetContextAsync();
                    caminho = ctx.Request.Url.AbsolutePath;
                    var corpo = Encoding.UTF8.GetBytes("\"2026-03-10T12:30:00\"");
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(corpo, 0, corpo.Length);
                    ctx.Response.Close();
                });

                Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", prefixo.TrimEnd('/'));
                try
                {
                    var hora = await new ManagerApi(new ManagerApiOptions()).GetCurrentDateTimeFromServerAsync();

                    await atendimento;
                    Assert.Equal("/api/v1/utils/get-current-datetime", caminho);
                    Assert.Equal(new DateTime(2026, 3, 10, 12, 30, 0), hora);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", null);
                }
            }
        }

        [Fact]
        public void SemConfiguracaoFicaOHostDoProprioCodigo()
        {
            Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", null);

            Assert.Equal(ManagerApiConfig.GetApiSettingsProduction().ManagerApiAddress, ManagerApiConfig.GetApiSettings().ManagerApiAddress);
        }
    }
}
