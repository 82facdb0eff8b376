using System;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Consumer.Data.Context;
using Consumer.Tests.Data;
using DeliveryIntegration.Data.Repositories;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service;
using DeliveryIntegration.Service.Consumer;
using DeliveryIntegration.Service.Ifood;
using IfoodMerchantApi;
using Xunit;

namespace Consumer.Tests.DeliveryIntegration
{
    /// <summary>
    /// iFood pelos serviços do DeliveryHub como o programa os junta, contra o stand-in da API de
    /// lojistas (127.0.0.1) e o banco Firebird de teste.
    /// </summary>
    [Collection("ConsumerDb")]
    public class IfoodIntegrationTests
    {
        // Um só stand-in para o processo: o HttpClient do iFood é estático e guarda o primeiro endereço.
        private static readonly IfoodMerchantApiStandIn api = new IfoodMerchantApiStandIn();
        private readonly DHRepositoryFactory fabrica;
        private readonly IfoodService ifood;
        private readonly IntegrationOrderService pedidos;
        private readonly string merchant = "m-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public IfoodIntegrationTests(ConsumerDbFixture fixture)
        {
            api.Limpar();
            fabrica = new DHRepositoryFactory(fixture.ConnectionString);
            // O cadastro do iFood (ID 4) vem pronto no banco do PDV; o EF geraria outro ID.
            if (fabrica.CreateDeliveryHubProviderRepositorio().Select((int)OrderOriginProvider.Ifood) == null)
                using (var db = new ConsumerContext(fixture.ConnectionString))
                    db.Database.ExecuteSqlCommand("insert into DELIVERYHUBPROVIDER (ID, NAME, ENABLED) values (@p0, @p1, @p2)", (short)OrderOriginProvider.Ifood, "iFood", "S");

            var appSettings = new AppSettingsService(null, fabrica);
            var config = appSettings.Ler((short)OrderOriginProvider.Ifood);
            config.IfoodConfig.AccessToken = "token-teste";
            config.IfoodConfig.RefreshToken = "refresh-teste";
            config.IfoodConfig.TokenExpiresIn = DateTime.Now.AddHours(1);
            config.IfoodConfig.MerchantsIds = merchant;
            appSettings.SalvarConfig((short)OrderOriginProvider.Ifood, config);

            var settings = new ConsumerSettingsModel("client-teste") { IfoodApiUrl = api.Url };
            var consumerData = new ConsumerDataService(null, fabrica);
            ifood = new IfoodService(null, fabrica, settings, appSettings, new MerchantIfoodService(null), new AuthIfoodService(null),
                new OrderIfoodService(null), new CatalogIfoodService(null), new IfoodConsumerService(), new ShippingIfoodService(null),
                new OrderDataService(null, fabrica, consumerData), new ReviewIfoodService(null), consumerData,
                new HandshakeIfoodService(null), new FinancialIfoodService(null));
            pedidos = new IntegrationOrderService(null, fabrica, ifood, null, null, null, null);
        }

        private string NovoPedidoNoIfood()
        {
            var orderId = Guid.NewGuid().ToString();
            api.Responder("GET", "order/v1.0/events:polling", 200,
                "[{\"id\":\"ev-" + orderId + "\",\"code\":\"PLC\",\"fullCode\":\"PLACED\",\"orderId\":\"" + orderId + "\",\"merchantId\":\"" + merchant + "\",\"createdAt\":\"2024-05-01T12:00:00\"}]");
            api.Responder("GET", "order/v1.0/orders/" + orderId, 200, "{\"id\":\"" + orderId + "\",\"displayId\":\"1234\",\"orderType\":\"TAKEOUT\",\"orderTiming\":\"IMMEDIATE\",\"salesChannel\":\"IFOOD\"," +
                "\"createdAt\":\"2024-05-01T12:00:00\",\"preparationStartDateTime\":\"2024-05-01T12:00:00\",\"merchant\":{\"id\":\"" + merchant + "\",\"name\":\"Loja\"}," +
                "\"takeout\":{\"mode\":\"DEFAULT\",\"takeoutDateTime\":\"2024-05-01T12:30:00\"}," +
                "\"items\":[{\"index\":1,\"id\":\"it1\",\"uniqueId\":\"u1\",\"name\":\"Pizza\",\"externalCode\":\"\",\"unit\":\"UN\",\"quantity\":1,\"unitPrice\":40.0,\"price\":40.0,\"optionsPrice\":0,\"totalPrice\":40.0,\"options\":[]}]," +
                "\"total\":{\"subTotal\":40.0,\"deliveryFee\":0,\"benefits\":0,\"orderAmount\":40.0,\"additionalFees\":0}," +
                "\"payments\":{\"prepaid\":40.0,\"pending\":0,\"methods\":[{\"value\":40.0,\"currency\":\"BRL\",\"method\":\"CREDIT\",\"type\":\"ONLINE\",\"prepaid\":true,\"card\":{\"brand\":\"VISA\"}}]}}");
            api.Responder("POST", "order/v1.0/events/acknowledgment", 202);
            return orderId;
        }

        [Fact]
        public async Task EventoPlacedEhGravadoNoOrderIntegrationEReconhecido()
        {
            var orderId = NovoPedidoNoIfood();

            var eventos = await pedidos.ReceberEventos((int)OrderOriginProvider.Ifood);

            var staged = fabrica.CreateOrderIntegrationRepositorio().SelectWithIncludesPorOriginalId((short)OrderOriginProvider.Ifood, orderId);
            Assert.NotNull(staged);
            Assert.Equal(StatusOrderIntegration.Placed, staged.STATUSORDER);
            Assert.Equal("1234", staged.DISPLAYID);
            Assert.Equal(merchant, staged.MERCHANTID);
            Assert.Single(staged.EVENTS);
            Assert.Contains(orderId, staged.JSON.ORIGINALJSON);
            var evento = Assert.Single(eventos);
            Assert.True(evento.Processed);
            Assert.Equal(staged.ID, evento.OrderIntegrationId);

            var ack = api.Recebidos.Single(r => r.Caminho == "order/v1.0/events/acknowledgment");
            Assert.Contains("ev-" + orderId, ack.Corpo);
            Assert.Equal("Bearer token-teste", ack.Autorizacao);
        }

        [Fact]
        public async Task EventoRepetidoNaoDuplicaOPedidoMasEhReconhecido()
        {
            var orderId = NovoPedidoNoIfood();
            await pedidos.ReceberEventos((int)OrderOriginProvider.Ifood);

            var segunda = await pedidos.ReceberEventos((int)OrderOriginProvider.Ifood);

            Assert.Empty(segunda);
            Assert.Equal(1, fabrica.CreateOrderIntegrationRepositorio().SearchAll(x => x.ORIGINALID == orderId).Count());
            Assert.Equal(2, api.Recebidos.Count(r => r.Caminho == "order/v1.0/events/acknowledgment"));
        }

        [Fact]
        public async Task EventoCancelledMarcaOPedidoComoCancelado()
        {
            var orderId = NovoPedidoNoIfood();
            await pedidos.ReceberEventos((int)OrderOriginProvider.Ifood);
            api.Responder("GET", "order/v1.0/events:polling", 200,
                "[{\"id\":\"cx-" + orderId + "\",\"code\":\"CAN\",\"fullCode\":\"CANCELLED\",\"orderId\":\"" + orderId + "\",\"merchantId\":\"" + merchant + "\",\"createdAt\":\"2024-05-01T12:10:00\"}]");

            var eventos = await pedidos.ReceberEventos((int)OrderOriginProvider.Ifood);

            Assert.Equal(StatusOrderIntegration.Cancelled, Assert.Single(eventos).Type);
            var lido = new DHRepositoryFactory(fabrica.ConnectionString).CreateOrderIntegrationRepositorio().SelectWithIncludesPorOriginalId((short)OrderOriginProvider.Ifood, orderId);
            Assert.Equal(StatusOrderIntegration.Cancelled, lido.STATUSORDER);
            Assert.True(lido.ISCANCELED);
            Assert.Contains(lido.EVENTS, e => e.ORDEREVENTID == "cx-" + orderId && e.STATUSORDER == StatusOrderIntegration.Cancelled);
        }

        [Fact]
        public async Task PedidoConfirmadoVinculaOPedidoLocalEAvisaOIfood()
        {
            var orderId = NovoPedidoNoIfood();
            await pedidos.ReceberEventos((int)OrderOriginProvider.Ifood);
            var staged = fabrica.CreateOrderIntegrationRepositorio().SelectPorOriginalId((short)OrderOriginProvider.Ifood, orderId);
            api.Responder("POST", "order/v1.0/orders/" + orderId + "/confirm", 202);

            var pedidoLocal = new Random().Next(1000, int.MaxValue);

            var resultado = await pedidos.ConfirmarPedido(staged.ID, pedidoLocal, 1, "PDV-1");

            Assert.True(resultado.Success);
            Assert.Contains(api.Recebidos, r => r.Metodo == "POST" && r.Caminho == "order/v1.0/orders/" + orderId + "/confirm");
            var lido = new DHRepositoryFactory(fabrica.ConnectionString).CreateOrderIntegrationRepositorio().SelectPorPedido(pedidoLocal);
            Assert.Equal(staged.ID, lido.ID);
            Assert.Equal(StatusOrderIntegration.Confirmed, lido.STATUSORDER);
            Assert.True(lido.ISINTEGRATED);
        }

        [Fact]
        public async Task ConfirmacaoRecusadaPeloIfoodVoltaComoFalha()
        {
            var orderId = NovoPedidoNoIfood();
            await pedidos.ReceberEventos((int)OrderOriginProvider.Ifood);
            var staged = fabrica.CreateOrderIntegrationRepositorio().SelectPorOriginalId((short)OrderOriginProvider.Ifood, orderId);
            api.Responder("POST", "order/v1.0/orders/" + orderId + "/confirm", 400, "{\"code\":\"BadRequest\"}");

            var resultado = await pedidos.ConfirmarPedido(staged.ID, null, 1, "PDV-1");

            Assert.False(resultado.Success);
        }

        [Fact]
        public async Task StatusDaLojaTraduzOEstadoDoIfood()
        {
            api.Responder("GET", "merchant/v1.0/merchants/" + merchant + "/status", 200,
                "[{\"operation\":\"DELIVERY\",\"salesChannel\":\"IFOOD\",\"available\":true,\"state\":\"OK\",\"validations\":[]}," +
                "{\"operation\":\"TAKEOUT\",\"salesChannel\":\"IFOOD\",\"available\":false,\"state\":\"CLOSED\",\"message\":{\"title\":\"Fechada\"}," +
                "\"validations\":[{\"id\":\"v1\",\"code\":\"is-connected\",\"state\":\"ERROR\",\"message\":{\"title\":\"Sem conexão\"}}]}]");

            var resposta = await ifood.ObterStatusLojaAsync();

            Assert.True(resposta.Success);
            var status = resposta.Model.ToList();
            Assert.Equal(MerchantStatus.Ok, status[0].Status);
            Assert.True(status[0].Acessivel);
            Assert.Equal(MerchantStatus.Fechado, status[1].Status);
            Assert.Equal("Fechada", status[1].Mensagem.Titulo);
            Assert.Equal("is-connected", Assert.Single(status[1].Validacoes).Codigo);
        }

        [Fact]
        public async Task FalhaNaConsultaDeEventosVoltaComoErro()
        {
            api.Responder("GET", "order/v1.0/events:polling", 500, "{\"code\":\"InternalError\",\"message\":\"falha\"}");

            await Assert.ThrowsAnyAsync<Exception>(() => pedidos.ReceberEventos((int)OrderOriginProvider.Ifood));
            Assert.DoesNotContain(api.Recebidos, r => r.Caminho == "order/v1.0/events/acknowledgment");
        }
    }
}
