using Consumer.Tests.Suporte;
using MeldaNia.Provider;
using MeldaNia.Provider.Models.Logistics;
using MeldaNia.Provider.Models.Polling;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.MeldaNiaProviderModels
{
    public class MeldaNiaClientTests
    {
        [Fact]
        public async Task PollingEnviaOTokenELeOsPedidosDoPacote()
        {
            using (var servidor = new ServidorHttpLocal(200, "{\"pollingPackageId\":\"p1\",\"orders\":[{\"id\":\"o1\",\"totalAmount\":12.5}]}"))
            {
                var cliente = MeldaNiaClient.CreateClient(new MeldaNiaSettings { PollingApiAddress = servidor.Endereco });

                var resposta = await cliente.Polling.PollingAsync(new SendPollingMerchantRequest("token-1"));

                var pedido = await servidor.Pedido;
                Assert.Equal(("POST", "/api/v1/polling", "Bearer token-1"), (pedido.metodo, pedido.url, pedido.autorizacao));
                Assert.False(resposta.HasError());
                Assert.Equal("p1", resposta.PollingPackageId);
                Assert.Equal(12.5m, resposta.Orders.Single().TotalAmount);
            }
        }

        [Fact]
        public async Task RecusaDoServidorVoltaComoErroSemExcecao()
        {
            using (var servidor = new ServidorHttpLocal(401, "{\"message\":\"token expirado\"}"))
            {
                var cliente = MeldaNiaClient.CreateClient(new MeldaNiaSettings { PollingApiAddress = servidor.Endereco });

                var resposta = await cliente.Polling.PollingAsync(new SendPollingMerchantRequest("token-1"));

                Assert.True(resposta.HasError());
                Assert.Equal(HttpStatusCode.Unauthorized, resposta.StatusCode);
                Assert.Equal("token expirado", resposta.ErrorMessage);
            }
        }
    }
}
