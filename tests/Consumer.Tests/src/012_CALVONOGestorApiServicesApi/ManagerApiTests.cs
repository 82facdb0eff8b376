using CALVONO.Gestor.ApiServices.Api;
using Consumer.Tests.Suporte;
using System;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.GestorApiServicesApi
{
    public class ManagerApiTests
    {
        private static async Task<(string url, DateTime? hora)> HoraDoServidor(int status, string corpo)
        {
            using (var servidor = new ServidorHttpLocal(status, corpo))
            {
                Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", servidor.Endereco);
                try
                {
                    var hora = await new ManagerApi(new ManagerApiOptions()).GetCurrentDateTimeFromServerAsync();
                    return ((await servidor.Pedido).url, hora);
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
            var (url, hora) = await HoraDoServidor(200, "\"2026-03-10T12:30:00\"");

            Assert.Equal("/api/v1/utils/get-current-datetime", url);
            Assert.Equal(new DateTime(2026, 3, 10, 12, 30, 0), hora);
        }

        [Fact]
        public async Task ErroDoServidorNaoDaHora()
        {
            var (_, hora) = await HoraDoServidor(500, "\"2026-03-10T12:30:00\"");

            Assert.Null(hora);
        }
    }
}
