using Consumer.Auth.Provider;
using Consumer.Auth.Provider.Models.Auth;
using Consumer.Tests.Suporte;
using MeldaNia.Provider;
using MeldaNia.Provider.Models.Polling;
using System.Linq;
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
        public async Task PollingEnviaOTokenELeOsPedidosDoPacote()
        {
            var guid = ServicosLocais.MeldaNia.NovoPedido("{\"ValorItens\":12.5,\"MdItensDto\":[]}");
            var token = (await AuthClient.CreateClient(new AuthSettings { AuthApiAddress = ServicosLocais.Autenticacao.Endereco + "/api/v1" }).Auth
                .AuthenticateAsync(new AuthenticateCredentialsRequest("loja", "senha"))).AccessToken;
            var cliente = MeldaNiaClient.CreateClient(Settings);

            var resposta = await cliente.Polling.PollingAsync(new SendPollingMerchantRequest(token));

            Assert.False(resposta.HasError(), resposta.ErrorMessage);
            Assert.NotNull(resposta.PollingPackageId);
            Assert.Equal(12.5m, resposta.Orders.Single(o => o.Id == guid.ToString()).TotalAmount);
            Assert.False((await cliente.Polling.PollingAckAsync(new SendPollingAckMerchantRequest(token) { PollingPackageId = resposta.PollingPackageId })).HasError());
        }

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
