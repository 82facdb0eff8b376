using CALVONO.Gestor.ApiServices.Api;
using Consumer.Tests.Suporte;
using System;
using System.Configuration;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.GestorApiServicesApi
{
    public class ManagerApiTests
    {
        // The management API stand-in of Suporte/ServicosLocais (MANAGER_API_ADDRESS) answers this machine's clock in UTC.
        [Fact]
        public async Task HoraDoServidorVemDoServicoConfigurado()
        {
            ServicosLocais.Iniciar();

            var hora = await new ManagerApi(new ManagerApiOptions()).GetCurrentDateTimeFromServerAsync();

            Assert.NotNull(hora);
            Assert.InRange(hora.Value, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }

        // A route the service refuses (here, an API version it has not) gives no time.
        [Fact]
        public async Task ErroDoServidorNaoDaHora()
        {
            Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", ServicosLocais.Gestor.Endereco + "/api/v0");
            try
            {
                Assert.Null(await new ManagerApi(new ManagerApiOptions()).GetCurrentDateTimeFromServerAsync());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MANAGER_API_ADDRESS", ConfigurationManager.AppSettings["MANAGER_API_ADDRESS"]);
            }
        }
    }
}
