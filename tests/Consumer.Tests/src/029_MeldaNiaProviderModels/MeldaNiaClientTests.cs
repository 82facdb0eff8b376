using Consumer.Tests.Suporte;
using MeldaNia.Provider;
using MeldaNia.Provider.Models.Polling;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.MeldaNiaProviderModels
{
    /// <summary>
    /// O cliente do polling contra o stand-in do cardápio online (stubs/ServicosExternos), com o token da autenticação;
    /// na coleção dos pedidos do cardápio online, que usam o mesmo stand-in.
    /// </summary>
    [Collection("ConsumerDb")]
    public class MeldaNiaClientTests
    {
        private static readonly MeldaNiaSettings Settings = new MeldaNiaSettings { PollingApiAddress = ServicosLocais.MeldaNia.Endereco + "/api/v1" };

        [Fact]
        public async Task RecusaDoServidorVoltaComoErroSemExcecao()
        {
            var cliente = MeldaNiaClient.CreateClient(Settings);

            var resposta = await cliente.Polling.PollingAsync(new SendPollingMerchantRequest("token-1"));

            Assert.True(resposta.HasError());
            Assert.Equal(HttpStatusCode.Unauthorized, resposta.StatusCode);
            Assert.Equal("Token inválido ou expirado", resposta.ErrorMessage);
        }
    }
}
