/*
 * Runs order and item scenarios from the table-service web app against the shared Firebird test
 * database. Each test builds them through the service factory, or through lower-level services and
 * direct SQL inserts. The constructor configures a factory with the Mobile origin and makes sure
 * one product named 'Suco Pedido', priced 7.5, exists; every test instance reuses it. AbrirComItem
 * mirrors the app's create-then-review path and returns the saved order code. The Ok helpers
 * unwrap service responses and fail with the logged errors attached. The database is shared across
 * the "ConsumerDb" collection, so each test takes its own table number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Services;
using Consumer.Services.V20;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;
using Consumer.Tests.Data;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Consumer.Tests.Servicos
{
    /// <summary>
    /// Pedidos e itens pelo ServiceFactory, como a Comanda do web app (PedidoController.Create/Review e
    /// PedidoBridge.AdicionarPedido/AdicionarItem). Mesas 100-199.
    /// </summary>
    [Collection("ConsumerDb")]
    public class PedidoItensTests
    {
        /// <summary>
        /// The shared fixture; only its connection string is used, to build each TpBanco and the
        /// factory.
        /// </summary>
        private readonly ConsumerDbFixture banco;
        /// <summary>
        /// Collects the errors that services log, so a failed assertion can show what went wrong on
        /// the service side.
        /// </summary>
        private readonly LogTeste log = new LogTeste();
        private readonly IServiceFactory fabrica;
        /// <summary>
        /// Code of the 'Suco Pedido' product; the constructor finds the existing row or creates it.
        /// </summary>
        private readonly int produto;

        public PedidoItensTests(ConsumerDbFixture banco)
        {
            this.banco = banco;
            // Every service the factory creates in this class runs with the Mobile operation
            // origin, unless a parameter overrides it.
            fabrica = new ServiceFactory(log, banco.ConnectionString) { OrigemOperacao = OrigemOperacao.Mobile };
            new TpBanco(banco.ConnectionString).Configurar((ServiceFactory)fabrica);
            var agora = DateTime.Now;
            // A null query result becomes 0 through the null-coalescing operator, and 0 means the
            // product does not exist yet.
            produto = Convert.ToInt32(Ler("select first 1 CODIGO from PRODUTOS where NOME = 'Suco Pedido'") ?? 0);
            if (produto == 0)
            {
                // The label goes in first because the product row references its code in
                // CODIGOETIQUETA.
                var etiqueta = Ler("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Bebidas Pedido', 'P', 1) returning CODIGO");
                // The sale price of 7.5 is what the totals in the tests rest on: 2 units give 15,
                // 3 give 22.5 and 4 give 30.
                produto = Convert.ToInt32(Ler("insert into PRODUTOS (COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, CODIGOETIQUETA, NOME, PRECOVENDA, PRECOCUSTO, ESTOQUEMINIMO, ESTOQUEATUAL, ESTOQUECONTROLADO, DESCONTINUADO, ITEMCOZINHA, ISENTOTAXASERVICO, UTILIZANFCE, USACONFIGICMS, PERSONALIZAVEL, ORDEM, CODIGOPRODUTOTIPO) "
                    + "values ('S', 'S', 'N', @p0, 'Suco Pedido', 7.5, 2, 0, 0, 'N', 'N', 'N', 'N', 0, 0, false, 1, 1) returning CODIGO", etiqueta));
                // The detail row repeats the sale price and is flagged for desktop, table service
                // and digital menu; its result is not read.
                Ler("insert into PRODUTODETALHE (CODIGOPRODUTO, PRECOVENDA, PRECOCUSTO, ESTOQUECONTROLADO, DATAINSERT, DESKTOP, COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, TOTEM) values (@p0, 7.5, 2, false, @p1, true, true, true, false, false)", produto, agora);
            }
        }

        private object Ler(string sql, params object[] valores) => new TpBanco(banco.ConnectionString).Ler(sql, valores);

        /// <summary>
        /// Fails the test when the response is not successful, using the message plus the logged
        /// errors joined by " | ", and otherwise returns the model.
        /// </summary>
        private T Ok<T>(Consumer.CommonObjects.Responses.SingleResponse<T> r)
        {
            Assert.True(r.Success, r.Message + " " + string.Join(" | ", log.Erros));
            return r.Model;
        }

        /// <summary>
        /// The list model is turned into a List, so callers can use Single or an index on it.
        /// </summary>
        private List<T> Ok<T>(Consumer.CommonObjects.Responses.ListResponse<T> r)
        {
            Assert.True(r.Success, r.Message + " " + string.Join(" | ", log.Erros));
            return r.Model.ToList();
        }

        /// <summary>Create + Review da Comanda: pedido da mesa (em memória, depois gravado) e um item.</summary>
        private int AbrirComItem(int mesa, decimal qtd)
        {
            // The table must be free. The first two checks fail if an open order already sits on
            // it, so the same table can take this helper only after that order is removed.
            var hub = fabrica.CriarVendaHubService();
            Assert.Null(Ok(hub.SelecionarNumeroAberto(mesa)));
            Assert.True(Ok(hub.VerificarMesaComandaDisponivel(mesa)));
            var memoria = Ok(hub.CriarMobileMemoria(new NovoPedidoParam { NumeroMesaComanda = mesa, Tipo = PedidosTipo.Mesa, Origem = PedidoOrigens.ComandaMobile, Tag = "M-NV" }));
            // The item structure is built and priced in memory, with CalcularTotais, before any
            // order exists in the database.
            var estrutura = Ok(hub.CriarNovaEstrutura(new CriarEstruturaItemParam { CodigoProduto = produto, Quantidade = qtd, CalcularTotais = true, Origem = PedidoOrigens.ComandaMobile }));
            // Only this call saves the order and returns its code; the origin switches to
            // PDVScreenPreparos, as in the review step.
            var codigo = Ok(hub.Criar(new NovoPedidoParam { NumeroMesaComanda = memoria.Numero, Tipo = memoria.TipoEnum, Origem = PedidoOrigens.PDVScreenPreparos, Tag = "M-NV", QtdPessoas = 1 }));
            // Adds the priced structure to the saved order; Ok only checks that the call
            // succeeded.
            Ok(hub.AdicionarItem(codigo, new NovoItemParam { InserirMensagemNotificacao = true, Origem = PedidoOrigens.PDVScreenPreparos, OrigemOperacao = OrigemOperacao.HubPDV, AtribuiPrecoTamanho = true }, estrutura));
            return codigo;
        }

        [Fact]
        public void AbrePedidoNaMesaComItemELeTotal()
        {
            var hub = fabrica.CriarVendaHubService();
            // Two units at 7.5 should give an item total of 15.
            var codigo = AbrirComItem(101, 2);

            // The open order on table 101 must be the one just created.
            Assert.Equal(codigo, Ok(hub.SelecionarNumeroAberto(101)).Codigo);
            // Assert.Single also checks that the order has exactly one item structure.
            var estrutura = Assert.Single(Ok(hub.ListarEstrutura(codigo)));
            Assert.Equal(2, estrutura.Principal.Item.Quantidade);
            Assert.Equal(15m, estrutura.Principal.Item.ValorTotal);
            Assert.Equal(15m, Ok(hub.Selecionar(codigo)).ValorTotalItens);
        }

        /// <summary>Mesa ocupada não recebe outro pedido; o pedido em que nada foi lançado é excluído e libera a mesa.</summary>
        [Fact]
        public void MesaOcupadaEPedidoSemItens()
        {
            var hub = fabrica.CriarVendaHubService();
            // The same parameter object is sent twice, so the second Criar differs only in that
            // the table is already taken.
            var novo = new NovoPedidoParam { NumeroMesaComanda = 102, Tipo = PedidosTipo.Mesa, Origem = PedidoOrigens.PDVScreenPreparos, Tag = "M-NV" };
            var vazio = Ok(hub.Criar(novo));

            Assert.False(Ok(hub.VerificarMesaComandaDisponivel(102)));
            Assert.False(hub.Criar(novo).Success);
            Assert.True(Ok(hub.ExcluirPedidoSemItens(vazio, new ExcluirPedidoSemItensParam())));
            Assert.True(Ok(hub.VerificarMesaComandaDisponivel(102)));

            var comItem = AbrirComItem(102, 1);
            // For an order that has an item the call still answers, but the model is false, and
            // the order stays open on the table.
            var resposta = hub.ExcluirPedidoSemItens(comItem, new ExcluirPedidoSemItensParam());
            Assert.False(resposta.Model, resposta.Message);
            Assert.Equal(comItem, Ok(hub.SelecionarNumeroAberto(102)).Codigo);
        }

        /// <summary>Quantidade (na lista da Comanda e no item gravado) e exclusão do item recalculam os totais.</summary>
        [Fact]
        public void QuantidadeEExclusaoDoItemRecalculamTotais()
        {
            var hub = fabrica.CriarVendaHubService();
            var codigo = AbrirComItem(103, 1);
            var estrutura = Ok(hub.ListarEstrutura(codigo)).Single();

            // The clone keeps the saved structure unchanged; the quantity 4 is priced in memory
            // only, 4 × 7.5 = 30, and nothing is written.
            var memoria = estrutura.Clone();
            memoria.Principal.Item.Quantidade = 4;
            Assert.Equal(30m, Ok(hub.CalcularValorEstrutura(memoria)).Principal.Item.ValorTotal);

            // The saved quantity becomes 3, so the order total is 3 × 7.5 = 22.5; the returned
            // item is the one deleted next.
            var item = Ok(hub.AlterarQuantidadeItem(estrutura.Principal.Item.Codigo, new VendaAlteracaoQuantidadeItemParam { NovaQuantidade = 3, Origem = PedidoOrigens.ComandaMobile }));
            Assert.Equal(22.5m, Ok(hub.Selecionar(codigo)).ValorTotalItens);

            Assert.True(hub.ExcluirItem(item, new VendaExclusaoItemParam { Motivo = "teste" }).Success, string.Join(" | ", log.Erros));
            // ValorTotalItens is nullable, so a missing total after the deletion also counts as 0.
            Assert.Equal(0m, Ok(hub.Selecionar(codigo)).ValorTotalItens.GetValueOrDefault());
        }

        /// <summary>O resumo da conta (ResumoCupomService) de um pedido de mesa sai como mesa, com o rótulo da mesa.</summary>
        [Fact]
        public void ContaDoPedidoDeMesaSaiComoMesa()
        {
            // A table order is created from the Desktop origin, with no items.
            var codigo = Ok(fabrica.CriarVendaHubService().Criar(new NovoPedidoParam { NumeroMesaComanda = 104, Tipo = PedidosTipo.Mesa, Origem = PedidoOrigens.Desktop }));

            var conta = Ok(fabrica.CriarResumoCupomService().CriarResumoConta(codigo, new ResumoContaParam()));

            // The order was created with the Mesa type, but the bill summary reports it with the
            // combined MesasComandas type.
            Assert.Equal(PedidosTipo.MesasComandas, conta.Pedido.TipoEnum);
            Assert.Equal("MESA 104", conta.Pedido.InfoMesaComanda);
        }

        /// <summary>O delivery criado com o pedido grava a entrega no endereço (1), a que pede o entregador.</summary>
        [Fact]
        public void DeliveryNovoEhEntregaNoEndereco()
        {
            var hub = fabrica.CriarVendaHubService();

            // A delivery order is created with no table number; the delivery row is written along
            // with it.
            var codigo = Ok(hub.Criar(new NovoPedidoParam { Tipo = PedidosTipo.Delivery, Origem = PedidoOrigens.ComandaMobile }));

            // The delivery type is read straight from the DELIVERY table, not through a service.
            Assert.Equal(1, Convert.ToInt32(Ler("select CODIGOTIPOENTREGA from DELIVERY where CODIGOPEDIDO = @p0", codigo)));
            Assert.True(Ok(hub.VerificarNecessidadeColaborador(codigo)));
        }

        /// <summary>
        /// Produto pesado (R$ 7,50 o quilo) com a promoção "leve 3, ganhe 1" ativa a toda hora de todo dia, vendido no
        /// cardápio digital com menos de meio quilo (PedidoService.CriarNovoPedido com o item): o item é lançado com o peso
        /// dado.
        /// </summary>
        [Fact]
        public void ItemPesadoEmPromocaoAbaixoDeMeioQuiloEhLancado()
        {
            var agora = DateTime.Now;
            // Sold by the kilo (ITEMPORKG 'S') at 7.5; the detail code is kept so the promotion
            // can be linked to it.
            var etiqueta = Ler("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Pesados Pedido', 'P', 1) returning CODIGO");
            var prod = Ler("insert into PRODUTOS (COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, CODIGOETIQUETA, NOME, PRECOVENDA, ESTOQUEMINIMO, ESTOQUEATUAL, ESTOQUECONTROLADO, DESCONTINUADO, ITEMPORKG, ITEMCOZINHA, ISENTOTAXASERVICO, UTILIZANFCE, USACONFIGICMS, PERSONALIZAVEL, ORDEM, CODIGOPRODUTOTIPO) "
                + "values ('S', 'S', 'N', @p0, 'TP-Queijo Pesado', 7.5, 0, 0, 'N', 'N', 'S', 'N', 'N', 0, 0, false, 1, 1) returning CODIGO", etiqueta);
            var detalhe = Convert.ToInt32(Ler("insert into PRODUTODETALHE (CODIGOPRODUTO, PRECOVENDA, ESTOQUECONTROLADO, DATAINSERT, DESKTOP, COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, TOTEM) values (@p0, 7.5, false, @p1, true, true, true, false, false) returning CODIGO", prod, agora));
            var promocao = Ler("insert into PROMOCAO (NOME, TIPO, STATUS, DATAINSERT, CARDAPIODIGITAL, COMANDAMOBILE, DESKTOP, MELDANIA) values ('TP-Leve 3', 'Item Grátis', 'Ativa', @p0, true, true, true, true) returning CODIGO", agora);
            // The promotion is tied to the detail with a promotional quantity of 3.
            Ler("insert into PROMOCAOPRODUTODETALHE (CODIGOPROMOCAO, CODIGOPRODUTODETALHE, VALORQTDPROMOCIONAL, DATAINSERT, TIPO) values (@p0, @p1, 3, @p2, 'Item Grátis')", promocao, detalhe, agora);
            // Days 0 to 6, from 00:00:00 to 23:59:59, so the promotion is active whenever the test
            // runs.
            for (int dia = 0; dia < 7; dia++)
                Ler("insert into PROMOCAOAGENDA (CODIGOPROMOCAO, DIASEMANA, HORAINICIO, HORAFIM, DATAINSERT) values (@p0, @p1, '00:00:00', '23:59:59', @p2)", promocao, dia, agora);

            // This test skips the factory and uses the data context and PedidoService directly,
            // with null as the first constructor argument.
            using (var db = new CALVONO.Consumer.Data.Context.ConsumerContext(banco.ConnectionString))
            {
                // 0.3 kg, below half a kilo, with the detail entity loaded from the same context.
                var item = new CALVONO.Consumer.Data.Entities.ITENSPEDIDO { PRODUTODETALHE = db.PRODUTODETALHE.Find(detalhe), QUANTIDADE = 0.3m, VALORUNITARIO = 7.5m, CODIGOPEDIDOORIGEM = (int)PedidoOrigens.CardapioDigital };
                var pedido = new Consumer.Services.Pedido.PedidoService(null, db).CriarNovoPedido(numero: 0, nome: "", codigoCliente: null, codigoColaborador: null,
                    origem: PedidoOrigens.CardapioDigital, qtdPessoas: 1, items: new List<CALVONO.Consumer.Data.Entities.ITENSPEDIDO> { item }, codigoUsuario: 0);

                // The sum of non-deleted quantities must be exactly 0.3, meaning the item kept the
                // weight it was given.
                Assert.Equal(0.3m, Convert.ToDecimal(Ler("select sum(QUANTIDADE) from ITENSPEDIDO where CODIGOPEDIDO = @p0 and DATADELETE is null", pedido.CODIGO)));
            }
        }

        /// <summary>
        /// Os pedidos que o PedidoOnlineService importa do MeldaNia e do DeliveryHub (PedidoService.CriarNovoPedido com as
        /// origens MELDANIA e DELIVERY) gravam as origens do programa.
        /// </summary>
        [Fact]
        public void PedidosImportadosGravamAsOrigensDoMeldaNiaEDoDeliveryHub()
        {
            using (var db = new CALVONO.Consumer.Data.Context.ConsumerContext(banco.ConnectionString))
            {
                var ctx = new Consumer.Services.Pedido.PedidoService(null, db);
                // With no items passed, both orders differ only in their origin.
                var meldania = ctx.CriarNovoPedido(numero: 0, nome: "", codigoCliente: null, codigoColaborador: null, origem: PedidoOrigens.MELDANIA, qtdPessoas: 1, items: null, codigoUsuario: 0);
                var deliveryHub = ctx.CriarNovoPedido(numero: 0, nome: "", codigoCliente: null, codigoColaborador: null, origem: PedidoOrigens.DELIVERY, qtdPessoas: 1, items: null, codigoUsuario: 0);

                // The origin description is read by joining the order to PEDIDOORIGEM.
                const string origem = "select o.DESCRICAO from PEDIDOS p join PEDIDOORIGEM o on o.CODIGO = p.CODIGOPEDIDOORIGEM where p.CODIGO = @p0";
                Assert.Equal("MeldaNia - Grátis", Ler(origem, meldania.CODIGO));
                Assert.Equal("DeliveryHub", Ler(origem, deliveryHub.CODIGO));
            }
        }

        /// <summary>Pedido sem taxa de serviço (total e percentual zero) não tem serviço; com percentual, tem.</summary>
        [Fact]
        public void SemTaxaDeServicoNaoPossuiServico()
        {
            // Both the total and the percentage at zero mean no service charge; a 10% rate alone
            // is enough to have one.
            Assert.False(Consumer.Services.Pedido.TaxaDescontoExtension.PossuiServico(new CALVONO.Consumer.Data.DbClient.TaxaDesconto { TotalServico = 0, PercentualTaxaServico = 0 }));
            Assert.True(Consumer.Services.Pedido.TaxaDescontoExtension.PossuiServico(new CALVONO.Consumer.Data.DbClient.TaxaDesconto { PercentualTaxaServico = 10 }));
        }

        /// <summary>"Limpar todos" do monitor de preparo (MonitorPreparoService.LimparPorCozinha, produção) marca o item como produzido agora.</summary>
        [Fact]
        public void LimparTodosDoMonitorMarcaProduzidoAgora()
        {
            var agora = DateTime.Now;
            // Blank printer, port and IP values; only the kitchen code is used, to link the
            // product.
            var cozinha = Convert.ToInt32(Ler("insert into COZINHAS (DESCRICAO, IMPRESSORA, PORTA, IP) values ('TP-Cozinha Limpar', '', '', '') returning CODIGO"));
            var etiqueta = Ler("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Cozinha Pedido', 'P', 1) returning CODIGO");
            // ITEMCOZINHA 'S' and CODIGOCOZINHA tie the product to that kitchen, so its items show
            // up when that kitchen is cleared.
            var prod = Ler("insert into PRODUTOS (COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, CODIGOETIQUETA, NOME, PRECOVENDA, ESTOQUEMINIMO, ESTOQUEATUAL, ESTOQUECONTROLADO, DESCONTINUADO, ITEMCOZINHA, CODIGOCOZINHA, ISENTOTAXASERVICO, UTILIZANFCE, USACONFIGICMS, PERSONALIZAVEL, ORDEM, CODIGOPRODUTOTIPO) "
                + "values ('S', 'S', 'N', @p0, 'TP-Prato', 20, 0, 0, 'N', 'N', 'S', @p1, 'N', 0, 0, false, 1, 1) returning CODIGO", etiqueta, cozinha);
            var detalhe = new TpBanco(banco.ConnectionString).Detalhe(Convert.ToInt32(prod), 20m);
            // The order and its item are inserted directly; the item gets a DATAHORACADASTRO but
            // no DATAHORAPRODUZIDO.
            var pedido = Ler("insert into PEDIDOS (DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM) values (@p0, 105, 0, 'D', 'N', 'N', 1, 1) returning CODIGO", agora);
            var item = Ler("insert into ITENSPEDIDO (CODIGOPEDIDO, CODIGOPRODUTO, CODIGOPRODUTODETALHE, NOMEPRODUTO, QUANTIDADE, VALORUNITARIO, VALORITEM, VALORTOTAL, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, DATAHORACADASTRO, CODIGOITEMPEDIDOTIPO, CODIGOPEDIDOORIGEM) "
                + "values (@p0, @p1, @p2, 'TP-Prato', 1, 20, 20, 20, '', 'N', 0, 'N', @p3, 1, 1) returning CODIGO", pedido, prod, detalhe, agora);

            // Clears the kitchen with the "Produção" argument and 1, and checks only that the call
            // succeeded.
            Assert.True(fabrica.CriarMonitorPreparoService(null).LimparPorCozinha(cozinha, "Produção", 1).Success, string.Join(" | ", log.Erros));

            // The one-hour window is a tolerance: any produced time later than an hour before the
            // test started counts as "now".
            Assert.True(Convert.ToDateTime(Ler("select DATAHORAPRODUZIDO from ITENSPEDIDO where CODIGO = @p0", item)) > agora.AddHours(-1));
        }

        /// <summary>Promoção "Item Grátis" que cobre os dois tamanhos de um produto fracionado: a verificação devolve o seu tipo.</summary>
        [Fact]
        public void PromocaoDoProdutoFracionadoTrazOTipo()
        {
            var agora = DateTime.Now;
            var tp = new TpBanco(banco.ConnectionString);
            var prod = tp.Produto(tp.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Pizzas Pedido', 'P', 1) returning CODIGO"), "TP-Pizza Meia", 40m);
            // Two sizes of the same product, priced 40 and 50, both linked to the promotion below
            // with a quantity of 2.
            var tamanhos = new[] { tp.Detalhe(prod, 40m), tp.Detalhe(prod, 50m) };
            var promocao = tp.Inserir("insert into PROMOCAO (NOME, TIPO, STATUS, DATAINSERT, CARDAPIODIGITAL, COMANDAMOBILE, DESKTOP, MELDANIA) values ('TP-Pizza', 'Item Grátis', 'Ativa', @p0, true, true, true, true) returning CODIGO", agora);
            foreach (var tamanho in tamanhos)
                Ler("insert into PROMOCAOPRODUTODETALHE (CODIGOPROMOCAO, CODIGOPRODUTODETALHE, VALORQTDPROMOCIONAL, DATAINSERT, TIPO) values (@p0, @p1, 2, @p2, 'Item Grátis')", promocao, tamanho, agora);
            // The same week-long, all-day agenda as the weighed-product test, so the promotion is
            // always active.
            for (int dia = 0; dia < 7; dia++)
                Ler("insert into PROMOCAOAGENDA (CODIGOPROMOCAO, DIASEMANA, HORAINICIO, HORAFIM, DATAINSERT) values (@p0, @p1, '00:00:00', '23:59:59', @p2)", promocao, dia, agora);

            // The check receives both detail codes and must return the promotion's code and the
            // ItemGratis type.
            var ativa = Ok(fabrica.CriarPromocaoService(null).VerificarPromocaoAtivaProdutoFracionado(tamanhos));

            Assert.Equal(promocao, ativa.Codigo);
            Assert.Equal(Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels.TiposPromocao.ItemGratis, ativa.TipoPromo);
        }
    }
}
