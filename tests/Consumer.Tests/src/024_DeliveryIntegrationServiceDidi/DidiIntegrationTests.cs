/*
 * Runs a Didi order from the order service through to confirmation. First the test writes a fresh
 * store id into the Didi settings, inserts a product with a detail and posts an order for that
 * detail to the local order service. The online-order service then reads the queue and stages the
 * order as Placed. AtenderPedido accepts the staged order, and afterwards the remote order must
 * read "confirmed". The database comes from the shared ConsumerDb collection fixture.
 */
using System;
using System.Threading.Tasks;
using Consumer.Services;
using Consumer.Tests.Data;
using Consumer.Tests.Servicos;
using Consumer.Tests.Suporte;
using DeliveryIntegration.Data.Repositories;
using DeliveryIntegration.Domain.Enumerators;
using Xunit;

namespace Consumer.Tests.DeliveryIntegration
{
    /// <summary>
    /// 99Food pelos serviços do pedido online como o programa os junta, contra o stand-in do hub de pedidos e da
    /// API da 99Food (stubs/ServicosExternos) e o banco Firebird de teste.
    /// </summary>
    [Collection("ConsumerDb")]
    public class DidiIntegrationTests
    {
        private readonly string conexao;

        public DidiIntegrationTests(ConsumerDbFixture fixture)
        {
            conexao = fixture.ConnectionString;
        }

        [Fact]
        public async Task PedidoDa99FoodEhLidoDoHubReconhecidoEConfirmado()
        {
            var criador = Marketplaces.Preparar(conexao);
            var banco = new TpBanco(conexao);
            // A loja é a da configuração da 99Food.
            var loja = "loja-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Settings are read, changed and saved back under the Didi provider code before the
            // queue is read. The stored token and its expiry are cleared.
            var configuracoes = ServiceProxy.CriarDHDataFactoryCallback(null, conexao).CreateAppSettingsService();
            var config = configuracoes.Ler((short)OrderOriginProvider.Didi);
            config.DidiConfig.AppShopId = loja;
            config.DidiConfig.AuthToken = null;
            config.DidiConfig.TokenExpiresIn = null;
            configuracoes.SalvarConfig((short)OrderOriginProvider.Didi, config);
            // The returned detail code becomes the order item's app_item_id, which lets the
            // incoming item refer to this detail. The product is priced 30, and the order's item
            // and total prices are 3000.
            var detalhe = banco.ProdutoComDetalhe(banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('99Food', 'P', 1) returning CODIGO"), "TP-Lanche 99", 30);
            // The id returned by the service is used later to find the staged order and to query
            // the remote state.
            var orderId = ServicosLocais.NoveNoveFood.NovoPedido(loja, "{\"order_index\":7,\"remark\":\"\",\"delivery_type\":1,\"pay_method\":2,\"pay_channel\":1," +
                "\"price\":{\"order_price\":3000,\"real_price\":3000,\"real_pay_price\":3000,\"delivery_price\":0,\"currency\":\"BRL\"}," +
                "\"receive_address\":{\"uid\":880001,\"name\":\"Joao Cliente\",\"first_name\":\"Joao\",\"calling_code\":\"55\",\"phone\":\"11999990000\",\"city\":\"Sao Paulo\"," +
                "\"poi_address\":\"Rua B, 20\",\"house_number\":\"20\",\"street_name\":\"Rua B\",\"street_number\":\"20\",\"postal_code\":\"01002000\",\"poi_lat\":-23.55,\"poi_lng\":-46.63}," +
                "\"order_items\":[{\"app_item_id\":\"" + detalhe + "\",\"name\":\"Lanche\",\"total_price\":3000,\"sku_price\":3000,\"real_price\":3000,\"amount\":1,\"sub_item_list\":[]}]}");
            var online = criador.CriarPedidoOnlineService();

            var fila = await online.Didi.ChecarEProcessarFilaPedidosAsync();

            Assert.True(fila.Success, fila.ErrorMessage);
            // The staged row is looked up by provider code and by the original order id as a
            // string.
            var staged = new DHRepositoryFactory(conexao).CreateOrderIntegrationRepositorio().SelectPorOriginalId((short)OrderOriginProvider.Didi, orderId.ToString());
            Assert.NotNull(staged);
            Assert.Equal(StatusOrderIntegration.Placed, staged.STATUSORDER);
            // A second pass over the queue returns an empty model, so an order that is already
            // staged is not picked up again.
            Assert.Empty((await online.Didi.ChecarEProcessarFilaPedidosAsync()).Model);

            // The staged ID leads to the delivery order that AtenderPedido accepts.
            var selecionado = online.SrvCreator.CriarPedidoOnlineDataService().SelecionarPedidoDeliveryHub(staged.ID);
            var atendido = await online.AtenderPedido(selecionado.Model, null, 1, false);

            Assert.True(atendido.Success, string.Join("; ", atendido.ErrorMessages) + atendido.ErrorMessage);
            // The service reports "confirmed" only after the acceptance has been sent back to it.
            Assert.Equal("confirmed", ServicosLocais.NoveNoveFood.Situacao(orderId));
        }
    }
}
