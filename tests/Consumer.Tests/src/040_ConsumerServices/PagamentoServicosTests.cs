using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels;
using Consumer.Services;
using Consumer.Services.Pagamento;
using Consumer.Services.V20;
using Consumer.Tests.Data;
using Consumer.Tests.Suporte;
using Xunit;

namespace Consumer.Tests.Servicos
{
    // Pagamentos como as ações da Comanda (030 PagamentoController) chegam aos serviços: mesas 200-299.
    [Collection("ConsumerDb")]
    public class PagamentoServicosTests
    {
        private readonly ConsumerDbFixture fixture;
        private readonly ServiceFactory factory;

        public PagamentoServicosTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
            factory = new ServiceFactory(null, fixture.ConnectionString);
            ConfiguracaoFlyweight.Initialize(null, factory.DbSettings);
        }

        // Pedido aberto na mesa com um item de 50,00 e um usuário com caixa aberto (ou fechado).
        private int SemearPedido(int mesa, string login, bool caixaAberto)
        {
            using (var db = new ConsumerContext(fixture.ConnectionString))
            {
                int Gerar(string gen) => db.Database.SqlQuery<int>($"select cast(gen_id({gen}, 1) as integer) from rdb$database").First();
                var usuario = Gerar("GEN_USUARIOS_ID");
                var pedido = Gerar("GEN_PEDIDOS_ID");
                db.Database.ExecuteSqlCommand("insert into USUARIOS (CODIGO, CODIGOCONTATO, TIPO, LOGIN, SENHA, ATIVO) values (@p0, 0, 'Garcom', @p1, 'x', 'S')", usuario, login);
                db.Database.ExecuteSqlCommand("insert into CAIXA (CODIGOUSUARIO, DATAABERTURA, DATAFECHAMENTO, SALDOINICIAL) values (@p0, @p1, @p2, 0)",
                    usuario, DateTime.Now.AddHours(-1), caixaAberto ? (object)DBNull.Value : DateTime.Now);
                db.Database.ExecuteSqlCommand("insert into PEDIDOS (CODIGO, DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, VALORTOTALITENS, VALORTOTAL) " +
                    "values (@p0, @p1, @p2, 0, '', 'N', 'N', 1, 0, 50, 50)", pedido, DateTime.Now, mesa);
                db.Database.ExecuteSqlCommand("insert into ITENSPEDIDO (CODIGO, CODIGOPEDIDO, QUANTIDADE, VALORUNITARIO, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, NOMEPRODUTO, VALORITEM, VALORTOTAL, CODIGOPEDIDOORIGEM) " +
                    "values (@p0, @p1, 1, 50, '', 'N', 0, 'N', 'PAGTO TESTE', 50, 50, 0)", Gerar("GEN_ITENSPEDIDO_ID"), pedido);
                return pedido;
            }
        }

        // AddPagamento (POST): PermitirPagamento, VerificarCaixaAberto(login), AdicionarPagamento do ServiceCreator.
        private SingleResponse<int> Pagar(int pedido, string login, decimal valor)
        {
            var caixa = factory.CriarVendaHubService().VerificarCaixaAberto(login);
            using (var db = new ConsumerContext(fixture.ConnectionString))
                return new ServiceCreator(null, db).CriarPagamentoService().AdicionarPagamento(new PagamentoInfoModel
                {
                    CodigoCaixa = caixa.Model ?? 0, CodigoPedido = pedido, CodigoFormaPagamento = (short)FormasPagamento.Dinheiro,
                    Valor = valor, NroParcelas = 1, Observacao = "Mobile"
                });
        }

        [Fact]
        public void PagamentoEmDinheiroGravaPagamentoEBaixaOSaldo()
        {
            var pedido = SemearPedido(201, "pagto201", true);
            var venda = factory.CriarVendaHubService();

            Assert.True(venda.PermitirPagamento(pedido, 20m).Success);
            var pagamento = Pagar(pedido, "pagto201", 20m);

            Assert.True(pagamento.Success, pagamento.Message);
            using (var db = new ConsumerContext(fixture.ConnectionString))
            {
                var linha = db.PAGAMENTOS.Single(p => p.CODIGOPEDIDO == pedido);
                Assert.Equal(pagamento.Model, linha.CODIGO);
                Assert.Equal(20m, linha.VALOR);
                Assert.Equal((int)FormasPagamento.Dinheiro, linha.CODIGOFORMAPAGAMENTO);
            }
            Assert.Equal(30m, venda.ResumirPagamento(pedido).Model.ValorRestantePagar);
        }

        [Fact]
        public void PagamentoAlemDoSaldoOuSemCaixaAbertoERecusado()
        {
            var pedido = SemearPedido(202, "pagto202", true);
            var venda = factory.CriarVendaHubService();

            var excede = venda.PermitirPagamento(pedido, 60m);
            Assert.False(excede.Success);
            Assert.Equal(50m, excede.Model);

            Assert.True(Pagar(pedido, "pagto202", 50m).Success);
            Assert.False(venda.PermitirPagamento(pedido, 1m).Success);
            Assert.False(venda.ResumirPagamento(pedido).Success);

            var semCaixa = SemearPedido(203, "pagto203", false);
            Assert.Null(venda.VerificarCaixaAberto("pagto203").Model);
            Assert.False(Pagar(semCaixa, "pagto203", 10m).Success);
            using (var db = new ConsumerContext(fixture.ConnectionString))
                Assert.False(db.PAGAMENTOS.Any(p => p.CODIGOPEDIDO == semCaixa));
        }

        // AddPagamentoPix gera a cobrança; VerificarPagamentoPix só lança o pagamento quando o hub diz Confirmed.
        [Fact]
        public async Task PixOnlineFicaPendenteAteOHubConfirmar()
        {
            using (var hub = new PaymentHubLocal(ConfigurationManager.AppSettings["PaymentHubApi"]))
            {
                var config = factory.CriarConfiguracaoService();
                Assert.True(config.CriarParametros().Success);
                Assert.True(config.Salvar(ParametrosEnum.PaymentHubUserToken, "tok").Success);
                var pix = factory.CriarPixOnlineService();
                pix.DefinicoesPagtoPix = new DefinicoesPagamentoPix { CodigoPedido = 204, CodigoFormaPagamento = (short)FormasPagamento.PixOnline, ValorPix = 25m, Nome = "Cliente", Email = "c@x.com", CnpjOuCpf = "12345678909" };

                var gerado = await pix.GerarPagamento();
                Assert.True(gerado.Success, gerado.Message);
                var id = gerado.Model.PagamentoId;
                var confirmado = EnumHelper.GetDescription(StatusTransacaoPix.Confirmado);

                Assert.Equal(EnumHelper.GetDescription(StatusTransacaoPix.Pendente), (await pix.VerificarStatus(id)).Model.Status);
                hub.MarcarPago(id);
                Assert.Equal(confirmado, (await pix.VerificarStatus(id)).Model.Status);
                Assert.Equal(confirmado, pix.DefinicoesPagtoPix.Situacao);
            }
        }
    }
}
