/*
 * Runs the iFood order flow through PedidoOnlineService, assembled the way the program builds it,
 * against the local iFood server in ServicosLocais.Ifood and the shared ConsumerDb test database.
 * xUnit builds a new instance for each test, so InitializeAsync links a fresh store every time. It
 * seeds a product detail, registers the merchant, requests the integration link, reads the
 * authorization code from that link, exchanges the code for tokens and saves the merchant. Tests
 * then place an order with NovoPedidoNoIfood, pull events with ChecarEProcessarFilaPedidosAsync,
 * and compare the ORDERINTEGRATION row read back by Lida with the order state ServicosLocais.Ifood
 * reports. The random merchant id keeps each test's rows apart in the shared database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CALVONO.Consumer.Data.Context;
using Consumer.Services;
using Consumer.Services.PedidoOnline;
using Consumer.Services.PedidoOnline.Extensions;
using Consumer.Tests.Data;
using Consumer.Tests.Servicos;
using Consumer.Tests.Suporte;
using DeliveryIntegration.Data.Repositories;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service;
using Xunit;

namespace Consumer.Tests.DeliveryIntegration
{
    /// <summary>
    /// iFood pelos serviços do pedido online como o programa os junta (ServiceProxyInicializador), contra o
    /// stand-in do iFood (stubs/ServicosExternos) e o banco Firebird de teste. A loja é vinculada como o lojista
    /// faz: código de vínculo, o código de autorização da página do iFood, e a sua loja.
    /// </summary>
    [Collection("ConsumerDb")]
    public class IfoodIntegrationTests : IAsyncLifetime
    {
        /// <summary>
        /// Connection string of the shared test database, used by every repository, service and SQL
        /// helper built here.
        /// </summary>
        private readonly string conexao;
        /// <summary>
        /// Raw SQL helper over the same connection, used to seed the product and to read or change
        /// local order rows.
        /// </summary>
        private readonly TpBanco banco;
        /// <summary>
        /// "m-" plus the first 8 hex digits of a new Guid, so each test instance links its own
        /// store and its orders never match another test's rows.
        /// </summary>
        private readonly string merchant = "m-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Null until InitializeAsync has linked the store; xUnit runs that before each test
        /// method.
        /// </summary>
        private PedidoOnlineService online;
        /// <summary>
        /// Product detail code sent as the item's externalCode, which is how the staged iFood item
        /// maps back to a local product.
        /// </summary>
        private int detalhe;

        public IfoodIntegrationTests(ConsumerDbFixture fixture)
        {
            conexao = fixture.ConnectionString;
            banco = new TpBanco(conexao);
        }

        public async Task InitializeAsync()
        {
            // Called first, because the creator it returns is what builds the online order service
            // once the store is registered.
            var criador = Marketplaces.Preparar(conexao);
            // Inserts a product tag, then a product detail under it; that detail's code becomes
            // the externalCode of every order this class places.
            detalhe = banco.ProdutoComDetalhe(banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('iFood', 'P', 1) returning CODIGO"), "TP-Pizza iFood", 40);

            // The merchant must exist on the iFood side before the link is requested and before
            // SalvarMerchants names it.
            ServicosLocais.Ifood.NovaLoja(merchant, "Loja " + merchant);
            online = criador.CriarPedidoOnlineService();
            // Linking follows the store owner's steps in order: request the link, open it for the
            // authorization code, exchange the code for tokens, then save the merchant; each step
            // uses the previous step's result.
            var link = await online.IFood.SolicitarLinkIntegracao(OrderOriginProvider.Ifood);
            Assert.True(link.Success, link.ErrorMessage);
            // A plain GET of the link returns the authorization code as the response body.
            var codigo = await new HttpClient().GetStringAsync(link.Model);
            // Stores the access and refresh tokens that later calls use; the last test overwrites
            // both to force a refused token.
            var autorizado = await online.IFood.AutorizarTokenAcesso((short)OrderOriginProvider.Ifood, codigo);
            Assert.True(autorizado.Success, autorizado.ErrorMessage);
            // Saves this merchant as the linked store; ObterStatusLoja later returns exactly one
            // entry, for it.
            Assert.True(online.IFood.SalvarMerchants(new List<string> { merchant }).Success);
        }

        /// <summary>
        /// Nothing is removed after a test: rows stay in the shared database and are told apart by
        /// the merchant id.
        /// </summary>
        public Task DisposeAsync() => Task.CompletedTask;

        /// <summary>O pedido de um cliente no iFood: entrega de uma pizza (o externalCode é o detalhe do produto).</summary>
        private string NovoPedidoNoIfood() => ServicosLocais.Ifood.NovoPedido("{\"orderType\":\"DELIVERY\",\"orderTiming\":\"IMMEDIATE\",\"merchant\":{\"id\":\"" + merchant + "\",\"name\":\"Loja\"}," +
            "\"customer\":{\"id\":\"c-" + merchant + "\",\"name\":\"Maria Cliente\",\"documentNumber\":\"\",\"phone\":{\"number\":\"0800 000 0000\",\"localizer\":\"12345678\"}}," +
            "\"delivery\":{\"mode\":\"DEFAULT\",\"deliveredBy\":\"MERCHANT\",\"deliveryDateTime\":\"2024-05-01T12:40:00Z\",\"deliveryAddress\":{\"streetName\":\"Rua das Flores\",\"streetNumber\":\"100\"," +
            "\"formattedAddress\":\"Rua das Flores, 100\",\"neighborhood\":\"Centro\",\"postalCode\":\"01001000\",\"city\":\"Sao Paulo\",\"state\":\"SP\",\"country\":\"BR\",\"coordinates\":{\"latitude\":-23.55,\"longitude\":-46.63}}}," +
            "\"items\":[{\"index\":1,\"id\":\"it1\",\"uniqueId\":\"u1\",\"name\":\"Pizza\",\"externalCode\":\"" + detalhe + "\",\"unit\":\"UN\",\"quantity\":1,\"unitPrice\":40.0,\"price\":40.0,\"optionsPrice\":0,\"totalPrice\":40.0,\"options\":[]}]," +
            "\"total\":{\"subTotal\":40.0,\"deliveryFee\":5.0,\"benefits\":0,\"orderAmount\":45.0,\"additionalFees\":0}," +
            "\"payments\":{\"prepaid\":45.0,\"pending\":0,\"methods\":[{\"value\":45.0,\"currency\":\"BRL\",\"method\":\"CREDIT\",\"type\":\"ONLINE\",\"prepaid\":true,\"card\":{\"brand\":\"VISA\"}}]}}");

        /// <summary>O pedido do iFood como o PDV o guardou (ORDERINTEGRATION), lido de novo do banco.</summary>
        private OrderIntegration Lida(string orderId) => new DHRepositoryFactory(conexao).CreateOrderIntegrationRepositorio().SelectWithIncludesPorOriginalId((short)OrderOriginProvider.Ifood, orderId);

        /// <summary>
        /// Follows one order from placement through acceptance, confirmation and dispatch, checking
        /// both the local rows and the state the iFood server reports at each step.
        /// </summary>
        [Fact]
        public async Task PedidoDoIfoodEhRecebidoAtendidoConfirmadoEDespachado()
        {
            var orderId = NovoPedidoNoIfood();

            // The first pull turns the new order's event into a staged ORDERINTEGRATION row.
            var fila = await online.IFood.ChecarEProcessarFilaPedidosAsync();

            Assert.True(fila.Success, fila.ErrorMessage);
            var staged = Lida(orderId);
            Assert.Equal(StatusOrderIntegration.Placed, staged.STATUSORDER);
            Assert.Equal(merchant, staged.MERCHANTID);
            Assert.Contains(orderId, staged.JSON.ORIGINALJSON);
            // A second pull returns no events, so an order that is already staged is not handed
            // out again.
            Assert.Empty((await online.IFood.ChecarEProcessarFilaPedidosAsync()).Model);

            // Atender: o pedido local nasce do pedido do iFood e o iFood é avisado da confirmação.
            var selecionado = online.SrvCreator.CriarPedidoOnlineDataService().SelecionarPedidoDeliveryHub(staged.ID);
            // Accepting the staged order creates the local order and confirms it on the iFood
            // side.
            var atendido = await online.AtenderPedido(selecionado.Model, null, 1, false);

            // Both the message list and the single message go into the failure text, since either
            // may hold the reason.
            Assert.True(atendido.Success, string.Join("; ", atendido.ErrorMessages) + atendido.ErrorMessage);
            // Code of the local order created from the iFood order; the DELIVERY update and the
            // notification below use it.
            var pedidoLocal = atendido.Model.CodigoPedidoIntegrado;
            Assert.Equal("CONFIRMED", ServicosLocais.Ifood.Situacao(orderId));
            Assert.True(Lida(orderId).ISINTEGRATED);
            // 45 is the order's subTotal of 40 plus its deliveryFee of 5, so the local total
            // includes the delivery fee.
            Assert.Equal(45m, Convert.ToDecimal(banco.Ler("select VALORTOTAL from PEDIDOS where CODIGO = @p0", pedidoLocal)));

            // Saiu para entrega (a tela de entregas marca o delivery): o iFood recebe o despacho.
            banco.Ler("update DELIVERY set STATUS = 'S' where CODIGOPEDIDO = @p0", pedidoLocal);
            // The notification reads the DELIVERY status just set to 'S' and must report it to
            // iFood as a dispatch.
            var despacho = await online.NotificarMudancaStatusDeliveryAsync(pedidoLocal);

            Assert.True(despacho.Success, despacho.ErrorMessage);
            Assert.Equal("DISPATCHED", ServicosLocais.Ifood.Situacao(orderId));
        }

        /// <summary>
        /// The customer cancels after the order is staged; the next pull must carry the
        /// cancellation to the stored row.
        /// </summary>
        [Fact]
        public async Task PedidoCanceladoPeloClienteFicaCanceladoNoPdv()
        {
            var orderId = NovoPedidoNoIfood();
            await online.IFood.ChecarEProcessarFilaPedidosAsync();
            // Cancelling changes only the iFood side; nothing local moves until the next pull.
            ServicosLocais.Ifood.CancelarPedido(orderId);

            var fila = await online.IFood.ChecarEProcessarFilaPedidosAsync();

            // Exactly one event comes back, the cancellation, because the placement was consumed
            // by the earlier pull.
            Assert.Equal(StatusOrderIntegration.Cancelled, Assert.Single(fila.Model).Type);
            var lido = Lida(orderId);
            Assert.Equal(StatusOrderIntegration.Cancelled, lido.STATUSORDER);
            Assert.True(lido.ISCANCELED);
        }

        /// <summary>
        /// Confirming an order the iFood side has already cancelled must fail and leave the iFood
        /// state as it was.
        /// </summary>
        [Fact]
        public async Task ConfirmacaoRecusadaPeloIfoodVoltaComoFalha()
        {
            var orderId = NovoPedidoNoIfood();
            // The order is staged, then cancelled, and the cancellation is never pulled, so
            // locally it still reads Placed.
            await online.IFood.ChecarEProcessarFilaPedidosAsync();
            ServicosLocais.Ifood.CancelarPedido(orderId);
            // Builds the integration order service directly, with settings whose IfoodApiUrl
            // points at the local iFood server, so ConfirmarPedido is called without going through
            // PedidoOnlineService.
            var pedidos = ServiceProxy.CriarDHServiceFactoryCallback(null, conexao, new FactoryParam(new ConsumerSettingsModel("client-teste") { IfoodApiUrl = ServicosLocais.Ifood.Endereco })).CreateIntegrationOrderService();

            var resultado = await pedidos.ConfirmarPedido(Lida(orderId).ID, null, 1, "PDV-1");

            Assert.False(resultado.Success);
            // Still CANCELLED: the refused confirmation changes nothing on the iFood side.
            Assert.Equal("CANCELLED", ServicosLocais.Ifood.Situacao(orderId));
        }

        /// <summary>
        /// Same refused confirmation, this time checking that the stored row is left untouched.
        /// </summary>
        [Fact]
        public async Task ConfirmacaoRecusadaNaoMarcaOPedidoComoIntegradoNemVinculaOPedidoLocal()
        {
            var orderId = NovoPedidoNoIfood();
            await online.IFood.ChecarEProcessarFilaPedidosAsync();
            ServicosLocais.Ifood.CancelarPedido(orderId);
            var pedidos = ServiceProxy.CriarDHServiceFactoryCallback(null, conexao, new FactoryParam(new ConsumerSettingsModel("client-teste") { IfoodApiUrl = ServicosLocais.Ifood.Endereco })).CreateIntegrationOrderService();

            // The second argument is 1 here instead of null; the refusal must still record no
            // local link.
            Assert.False((await pedidos.ConfirmarPedido(Lida(orderId).ID, 1, 1, "PDV-1")).Success);

            var lido = Lida(orderId);
            Assert.False(lido.ISINTEGRATED);
            // Status stays Placed because the cancellation was never pulled and the refused
            // confirmation did not move it.
            Assert.Equal(StatusOrderIntegration.Placed, lido.STATUSORDER);
            Assert.Null(lido.LOCALLINK);
        }

        /// <summary>
        /// Undoing the acceptance of a staged order leaves it waiting for acceptance.
        /// </summary>
        [Fact]
        public async Task AtendimentoDesfeitoDeixaOPedidoAguardandoAtendimento()
        {
            var orderId = NovoPedidoNoIfood();
            await online.IFood.ChecarEProcessarFilaPedidosAsync();

            ServiceProxy.CriarDHDataFactoryCallback(null, conexao).CreateIntegrationOrderDataService().DesfazerAtendimentoPedido(1, Lida(orderId).ID);

            // Compared through the enum's description text, so changing that description breaks
            // this check.
            Assert.Equal("Aguardando atendimento", CALVONO.Common.EnumHelper.GetDescription(Lida(orderId).STATUSORDER));
        }

        /// <summary>
        /// Accepting through PedidoOnlineService when iFood refuses the confirmation must report
        /// errors and leave no local order.
        /// </summary>
        [Fact]
        public async Task AtenderPedidoQueOIfoodRecusaConfirmarFalhaENaoDeixaPedidoLocal()
        {
            var orderId = NovoPedidoNoIfood();
            await online.IFood.ChecarEProcessarFilaPedidosAsync();
            ServicosLocais.Ifood.CancelarPedido(orderId);
            // Selected from the local row, which still reads Placed because the cancellation is
            // not pulled.
            var selecionado = online.SrvCreator.CriarPedidoOnlineDataService().SelecionarPedidoDeliveryHub(Lida(orderId).ID);

            var atendido = await online.AtenderPedido(selecionado.Model, null, 1, false);

            Assert.NotEmpty(atendido.ErrorMessages);
            // A code of 0 means no local order was recorded for the attempt.
            Assert.Equal(0, atendido.Model.CodigoPedidoIntegrado);
            Assert.False(Lida(orderId).ISINTEGRATED);
        }

        /// <summary>
        /// Maps one iFood item whose externalCode is not a registered flavor; the result must be a
        /// single item carrying the whole quantity of 2.
        /// </summary>
        [Fact]
        public void ItemDeTamanhoSemSaborCadastradoViraUmItemComAQuantidadeToda()
        {
            var dados = new ConsumerDataService(null, new DHRepositoryFactory(conexao));

            var itens = dados.MapearItemIfood(new global::DeliveryIntegration.Domain.Models.Responses.Item
            {
                // totalPrice 80 is quantity 2 times price 40.
                id = "i-1", name = "Pizza G", externalCode = "T999999", quantity = 2, price = 40, totalPrice = 80,
                options = new List<global::DeliveryIntegration.Domain.Models.Responses.Option>()
            });

            Assert.Equal(2, Assert.Single(itens).Quantity);
        }

        [Fact]
        public async Task StatusDaLojaDizSeOPdvEstaConectado()
        {
            // Read before any event pull, so the iFood side has not yet seen the PDV poll.
            var r = await online.IFood.ObterStatusLoja(OrderOriginProvider.Ifood);
            Assert.True(r.Success, r.ErrorMessage + r.Exception);
            var antes = r.Model.Single();
            await online.IFood.ChecarEProcessarFilaPedidosAsync();
            var depois = (await online.IFood.ObterStatusLoja(OrderOriginProvider.Ifood)).Model.Single();

            // Before polling the store reads closed and not reachable, with one failed check whose
            // code is "is-connected".
            Assert.Equal(MerchantStatus.Fechado, antes.Status);
            Assert.False(antes.Acessivel);
            Assert.Equal("is-connected", Assert.Single(antes.Validacoes).Codigo);
            // After one pull the same store reads Ok and reachable, so polling is what the iFood
            // side counts as the PDV being connected.
            Assert.Equal(MerchantStatus.Ok, depois.Status);
            Assert.True(depois.Acessivel);
        }

        /// <summary>
        /// With both tokens revoked the pull fails, the disconnection is saved, and the new order
        /// is not staged.
        /// </summary>
        [Fact]
        public async Task TokenRecusadoSemRefreshValidoDesconectaOIfoodENaoReconheceEventos()
        {
            var orderId = NovoPedidoNoIfood();
            var appSettings = ServiceProxy.CriarDHDataFactoryCallback(null, conexao).CreateAppSettingsService();
            var config = appSettings.Ler((short)OrderOriginProvider.Ifood);
            // Overwriting the refresh token as well leaves no way to obtain a valid access token.
            config.IfoodConfig.AccessToken = "revogado";
            config.IfoodConfig.RefreshToken = "revogado";
            appSettings.SalvarConfig((short)OrderOriginProvider.Ifood, config);

            var fila = await online.IFood.ChecarEProcessarFilaPedidosAsync();

            Assert.False(fila.Success);
            // Null: no row was staged, since the pull read no events.
            Assert.Null(Lida(orderId));
            // The saved config now carries a Desconexao value for the iFood link.
            Assert.NotNull(appSettings.Ler((short)OrderOriginProvider.Ifood).Desconexao);
            // The order is still PLACED on the iFood side.
            Assert.Equal("PLACED", ServicosLocais.Ifood.Situacao(orderId));
        }
    }
}
