/*
 * Exercises payments on table orders the way the Comanda payment actions reach the services: cash
 * payments, reversal, refusal of overpayment and of a closed cash register, TEF transactions
 * awaiting confirmation, and online Pix charges. Each test seeds its own order through
 * SemearPedido with a distinct table number and login, so tests sharing the database do not read
 * one another's rows. Payments are written by Pagar through a fresh ConsumerContext. The results
 * are read back both from PAGAMENTOS and through the hub services built by the shared
 * ServiceFactory.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels;
using Consumer.Services;
using Consumer.Services.Pagamento;
using Consumer.Services.Tef;
using Consumer.TefAbstractions;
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
        /// <summary>
        /// Built for each test instance from the fixture connection; every hub and financial
        /// service used below comes from it.
        /// </summary>
        private readonly ServiceFactory factory;

        public PagamentoServicosTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
            factory = new ServiceFactory(null, fixture.ConnectionString);
            // Configurar is applied to the factory in the constructor, before any test creates
            // services from it.
            new TpBanco(fixture.ConnectionString).Configurar(factory);
        }

        // Pedido aberto na mesa com um item de 50,00 e um usuário com caixa aberto (ou fechado).
        private (int pedido, int caixa) SemearPedido(int mesa, string login, bool caixaAberto)
        {
            // One context covers all inserts of a seed. The order total of 50 matches its single
            // item of 50, so the balance to pay starts at 50.00.
            using (var db = new ConsumerContext(fixture.ConnectionString))
            {
                // Gerar advances a Firebird generator by one and returns the new value. Codes are
                // therefore reserved before the inserts that use them, not read back afterwards.
                int Gerar(string gen) => db.Database.SqlQuery<int>($"select cast(gen_id({gen}, 1) as integer) from rdb$database").First();
                var usuario = Gerar("GEN_USUARIOS_ID");
                var pedido = Gerar("GEN_PEDIDOS_ID");
                var caixa = Gerar("GEN_CAIXA_ID");
                db.Database.ExecuteSqlCommand("insert into USUARIOS (CODIGO, CODIGOCONTATO, TIPO, LOGIN, SENHA, ATIVO) values (@p0, 0, 'Garcom', @p1, 'x', 'S')", usuario, login);
                // A null DATAFECHAMENTO leaves the register open. With caixaAberto false it is
                // closed at the current time, which the refusal test reads back. The opening time
                // is one hour earlier, so any closing time comes after it.
                db.Database.ExecuteSqlCommand("insert into CAIXA (CODIGO, CODIGOUSUARIO, DATAABERTURA, DATAFECHAMENTO, SALDOINICIAL) values (@p0, @p1, @p2, @p3, 0)",
                    caixa, usuario, DateTime.Now.AddHours(-1), caixaAberto ? (object)DBNull.Value : DateTime.Now);
                // NUMERO receives the table number, and each test passes its own table from 201 to
                // 205.
                db.Database.ExecuteSqlCommand("insert into PEDIDOS (CODIGO, DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, VALORTOTALITENS, VALORTOTAL) " +
                    "values (@p0, @p1, @p2, 0, '', 'N', 'N', 1, 0, 50, 50)", pedido, DateTime.Now, mesa);
                db.Database.ExecuteSqlCommand("insert into ITENSPEDIDO (CODIGO, CODIGOPEDIDO, QUANTIDADE, VALORUNITARIO, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, NOMEPRODUTO, VALORITEM, VALORTOTAL, CODIGOPEDIDOORIGEM) " +
                    "values (@p0, @p1, 1, 50, '', 'N', 0, 'N', 'PAGTO TESTE', 50, 50, 0)", Gerar("GEN_ITENSPEDIDO_ID"), pedido);
                return (pedido, caixa);
            }
        }

        // AddPagamento (POST), depois de PermitirPagamento e VerificarCaixaAberto: AdicionarPagamento do ServiceCreator.
        private SingleResponse<int> Pagar(int pedido, int caixa, decimal valor)
        {
            // The context is disposed as soon as AdicionarPagamento returns. The payment is always
            // cash in one installment, for the given register and order.
            using (var db = new ConsumerContext(fixture.ConnectionString))
                return new ServiceCreator(null, db).CriarPagamentoService().AdicionarPagamento(new PagamentoInfoModel
                {
                    CodigoCaixa = caixa, CodigoPedido = pedido, CodigoFormaPagamento = (short)FormasPagamento.Dinheiro,
                    Valor = valor, NroParcelas = 1, Observacao = "Mobile"
                });
        }

        [Fact]
        public void PagamentoEmDinheiroGravaPagamentoEBaixaOSaldo()
        {
            var (pedido, caixa) = SemearPedido(201, "pagto201", true);
            var venda = factory.CriarVendaHubService();

            // PermitirPagamento accepts 20.00 against the 50.00 balance, and VerificarCaixaAberto
            // returns the register opened for this login.
            Assert.True(venda.PermitirPagamento(pedido, 20m).Success);
            Assert.Equal(caixa, venda.VerificarCaixaAberto("pagto201").Model);
            var pagamento = Pagar(pedido, caixa, 20m);

            Assert.True(pagamento.Success, pagamento.Message);
            using (var db = new ConsumerContext(fixture.ConnectionString))
            {
                var linha = db.PAGAMENTOS.Single(p => p.CODIGOPEDIDO == pedido);
                Assert.Equal(pagamento.Model, linha.CODIGO);
                Assert.Equal(20m, linha.VALOR);
                Assert.Equal((int)FormasPagamento.Dinheiro, linha.CODIGOFORMAPAGAMENTO);
            }
            // The 50.00 total minus the 20.00 paid leaves 30.00, both in ResumirPagamento and in
            // the summary the payment screen uses.
            Assert.Equal(30m, venda.ResumirPagamento(pedido).Model.ValorRestantePagar);
            // A tela Pagamento (HomeController) lista o pagamento e o saldo.
            Assert.Equal(30m, venda.SelecionarResumoValores(pedido).Model.ValorRestantePagar);
            Assert.Equal(20m, factory.CriarFinanceiroHubService().SelecionarVisao(pedido).Model.Single().Valor);
        }

        // EstornarPagamento: o pagamento sai do pedido e o saldo volta.
        [Fact]
        public void EstornoDoPagamentoDevolveOSaldo()
        {
            var (pedido, caixa) = SemearPedido(204, "pagto204", true);
            var venda = factory.CriarVendaHubService();
            var pagamento = Pagar(pedido, caixa, 50m);

            // ExcluirPagamento reverses the payment. Removing the full 50.00 brings the remaining
            // balance back to 50.00 and empties the financial view of the order.
            var estorno = venda.ExcluirPagamento(pagamento.Model, new ExclusaoPagamentoParam { CodigoUsuario = 1 });

            Assert.True(estorno.Success, estorno.Message);
            Assert.Equal(50m, venda.ResumirPagamento(pedido).Model.ValorRestantePagar);
            Assert.Empty(factory.CriarFinanceiroHubService().SelecionarVisao(pedido).Model);
        }

        [Fact]
        public void PagamentoAlemDoSaldoOuSemCaixaAbertoERecusado()
        {
            var (pedido, caixa) = SemearPedido(202, "pagto202", true);
            var venda = factory.CriarVendaHubService();

            // The 60.00 asked exceeds the 50.00 balance, so the call fails and its Model holds the
            // 50.00 that can still be paid.
            var excede = venda.PermitirPagamento(pedido, 60m);
            Assert.False(excede.Success);
            Assert.Equal(50m, excede.Model);

            Assert.True(Pagar(pedido, caixa, 50m).Success);
            // After the whole 50.00 is paid, even 1.00 is refused, and ResumirPagamento reports
            // failure for the fully paid order.
            Assert.False(venda.PermitirPagamento(pedido, 1m).Success);
            Assert.False(venda.ResumirPagamento(pedido).Success);

            // The second order's register was closed at seeding, so VerificarCaixaAberto finds
            // none for that login and adding a payment is refused.
            var (semCaixa, caixaFechado) = SemearPedido(203, "pagto203", false);
            Assert.Null(venda.VerificarCaixaAberto("pagto203").Model);
            var recusado = Pagar(semCaixa, caixaFechado, 10m);
            Assert.False(recusado.Success);
            // Only the text before the first placeholder of CaixaFoiFechadoEm is compared, because
            // the rest of that text is filled in at run time.
            Assert.StartsWith(CaixaServiceRes.CaixaFoiFechadoEm.Split('{')[0], recusado.Message);
            // A recusa diz quando o caixa foi fechado, no formato FormatoRes.DataHora.
            Assert.Contains(Convert.ToDateTime(new TpBanco(fixture.ConnectionString).Ler("select DATAFECHAMENTO from CAIXA where CODIGO = @p0", caixaFechado)).ToString("dd/MM/yyyy HH:mm"), recusado.Message);
            // The refused payment must leave no row in PAGAMENTOS for that order.
            using (var db = new ConsumerContext(fixture.ConnectionString))
                Assert.False(db.PAGAMENTOS.Any(p => p.CODIGOPEDIDO == semCaixa));
        }

        // TEF: a transação gravada sem confirmação (CONFIRMADOEM nulo) fica pendente até ser confirmada.
        [Fact]
        public async Task TransacaoTefGravadaSemConfirmacaoFicaPendente()
        {
            using (var db = new ConsumerContext(fixture.ConnectionString))
            {
                var tef = new ServiceCreator(null, db).CriarTefTransacaoService();
                // The transaction is inserted without any confirmation time. It must then be
                // listed by ListarPendentes for its capture point and flagged Pendente by
                // PesquisarAsync with the pending filter.
                var gravada = tef.Inserir(new TefTransacao { PontoCaptura = "TP-PDV1", Operacao = "Cartao Vender", RequerConfirmacao = "1", NomeProvedor = "TP-REDE", RefTransacaoLocal = "TP-0001", Valor = "25.00", Status = 2 });
                Assert.True(gravada.Success, gravada.Message);

                Assert.Contains(tef.ListarPendentes("TP-PDV1").Model, t => t.ID == gravada.Model);
                Assert.Contains((await tef.PesquisarAsync("TP-PDV1", null, TefConfirmacaoTransacao.Pendentes, null)).Model, t => t.Codigo == gravada.Model && t.Pendente);
            }
        }

        // AddPagamentoPix gera a cobrança; VerificarPagamentoPix só lança o pagamento quando o hub diz Confirmed.
        [Fact]
        public async Task PixOnlineFicaPendenteAteOHubConfirmar()
        {
            var hub = ServicosLocais.PaymentHub;
            var config = factory.CriarConfiguracaoService();
            // A user token is stored in the configuration before the Pix service is created from
            // the factory.
            Assert.True(config.Salvar(ParametrosEnum.PaymentHubUserToken, "tok").Success);
            var pix = factory.CriarPixOnlineService();
            // Order 205 is not seeded here; the charge carries only its code, the PixOnline
            // payment form, 25.00 and the payer data.
            pix.DefinicoesPagtoPix = new DefinicoesPagamentoPix { CodigoPedido = 205, CodigoFormaPagamento = (short)FormasPagamento.PixOnline, ValorPix = 25m, Nome = "Cliente", Email = "c@x.com", CnpjOuCpf = "12345678909" };

            var gerado = await pix.GerarPagamento();
            Assert.True(gerado.Success, gerado.Message);
            var id = gerado.Model.PagamentoId;
            var confirmado = EnumHelper.GetDescription(StatusTransacaoPix.Confirmado);

            // A new charge reads as pending until PaymentHub.MarcarPago flags it paid.
            // VerificarStatus then reports it confirmed and copies that state into
            // DefinicoesPagtoPix.Situacao.
            Assert.Equal(EnumHelper.GetDescription(StatusTransacaoPix.Pendente), (await pix.VerificarStatus(id)).Model.Status);
            hub.MarcarPago(id);
            Assert.Equal(confirmado, (await pix.VerificarStatus(id)).Model.Status);
            Assert.Equal(confirmado, pix.DefinicoesPagtoPix.Situacao);
            // CancelarPix: um Pix já confirmado não é cancelado; um pendente é, e o pedido perde o vínculo.
            Assert.Equal(confirmado, (await pix.CancelarPagamento(id)).Model.Status);

            // A second charge from the same definitions is never paid. Cancelling it returns the
            // cancelled status and clears the PagamentoId kept in DefinicoesPagtoPix.
            var pendente = await pix.GerarPagamento();
            var cancelado = await pix.CancelarPagamento(pendente.Model.PagamentoId);
            Assert.Equal(EnumHelper.GetDescription(StatusTransacaoPix.Cancelado), cancelado.Model.Status);
            Assert.Null(pix.DefinicoesPagtoPix.PagamentoId);
        }
    }
}
