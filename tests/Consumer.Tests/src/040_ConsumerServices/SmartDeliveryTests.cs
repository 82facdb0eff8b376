using System;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services;
using Consumer.Services.SmartDelivery;
using Consumer.Services.V20;
using Consumer.Services.V20.Geral.Extensions;
using Consumer.Tests.Data;
using Xunit;

namespace Consumer.Tests.Servicos
{
    [Collection("ConsumerDb")]
    public class SmartDeliveryTests
    {
        private readonly ConsumerDbFixture fixture;
        private readonly TpBanco banco;
        private readonly int usuario;

        public SmartDeliveryTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
            banco = new TpBanco(fixture.ConnectionString);
            var factory = new ServiceFactory(null, fixture.ConnectionString);
            banco.Configurar(factory);
            // O usuário logado que agrupa (o grupo mostra o nome do seu contato).
            var contato = banco.Inserir("insert into CONTATOS (NOME, TIPO, LIMITECREDITOCONTACORRENTE, BLOQUEARVENDAAPOSLIMITE, SALDOATUALCONTACORRENTE, COMISSAOCOLABORADOR, ICMSDESONDIMINUIVALORNF) values ('TP-Atendente', 'F', 0, 'N', 0, 0, 0) returning CODIGO");
            usuario = banco.Inserir("insert into USUARIOS (CODIGOCONTATO, TIPO, LOGIN, SENHA, ATIVO) values (@p0, 'Garcom', 'tp-entregas', 'x', 'S') returning CODIGO", contato);
        }

        /// <summary>Um serviço por requisição, como AppFacade.CriarServiceCreator() nos controllers.</summary>
        private SmartDeliveryService Servico() =>
            new ServiceCreator(null, new ConsumerContext(fixture.ConnectionString)).CriarSmartDeliveryService();

        /// <summary>Pedido de entrega aberto, com cliente e endereço, no status de entrega dado.</summary>
        private int PedidoEntrega(int numero, string status)
        {
            var cliente = banco.Inserir("insert into CONTATOS (NOME, TIPO, LIMITECREDITOCONTACORRENTE, BLOQUEARVENDAAPOSLIMITE, SALDOATUALCONTACORRENTE, COMISSAOCOLABORADOR, ICMSDESONDIMINUIVALORNF) values (@p0, 'CF', 0, 'N', 0, 0, 0) returning CODIGO", "TP-Cliente " + numero);
            var endereco = banco.Inserir("insert into ENDERECO (CODIGOCONTATO, PRINCIPAL, LOGRADOURO, NUMERO, BAIRRO, LAT, LON, DATAINSERT) values (@p0, true, 'TP-Rua', @p1, 'Centro', -27.5, -48.5, @p2) returning CODIGO", cliente, numero.ToString(), DateTime.Now);
            var pedido = banco.Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, CODIGOCONTATOCLIENTE, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM) values (@p0, @p1, @p2, 0, '', 'N', 'N', 1, 1) returning CODIGO", DateTime.Now, numero, cliente);
            banco.Ler("insert into DELIVERY (CODIGOPEDIDO, CODIGOCONTATO, ENDERECO, NUMERO, BAIRRO, STATUS, CODIGOTIPOENTREGA, CODIGOENDERECO, AGENDADO) values (@p0, @p1, 'TP-Rua', @p2, 'Centro', @p3, 1, @p4, false)", pedido, cliente, numero.ToString(), status, endereco);
            return pedido;
        }

        /// <summary>Item vendido no pedido, de um produto novo com esse nome (o tamanho sem preço de custo).</summary>
        private void ItemVendido(int pedido, string nome)
        {
            var detalhe = banco.ProdutoComDetalhe(banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values (@p0, 'P', 1) returning CODIGO", nome), nome, 12m);
            banco.Ler("insert into ITENSPEDIDO (CODIGOPEDIDO, CODIGOPRODUTODETALHE, NOMEPRODUTO, QUANTIDADE, VALORUNITARIO, VALORITEM, VALORTOTAL, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, DATAHORACADASTRO, CODIGOITEMPEDIDOTIPO, CODIGOPEDIDOORIGEM) "
                + "values (@p0, @p1, @p2, 2, 12, 12, 24, '', 'N', 5, 'N', @p3, 1, 1)", pedido, detalhe, nome, DateTime.Now);
        }

        /// <summary>O painel Meu Delivery, como o desktop o cria.</summary>
        private Consumer.Services.Financeiro.MeuDeliveryService Painel() =>
            new ServiceCreator(null, new ConsumerContext(fixture.ConnectionString)).CriarMeuDeliveryService();

        // A mudança de status vai para a fila do agente: uma inserção que falha (aqui, banco ausente) não é "enfileirado".
        [Fact]
        public void StatusQueNaoEntraNaFilaDoAgenteFalha()
        {
            var fila = new ServiceFactory(null, fixture.ConnectionString.Replace(".fdb", "_ausente.fdb")).CriarFilaMensagemService();

            Assert.False(fila.InserirPedidoStatus(1, "P").Success);
        }

        // Para Produzir -> agrupar (DoGroup) -> Em Produção com a sequência do grupo.
        [Fact]
        public async Task PedidosParaProduzirAgrupadosVaoParaEmProducao()
        {
            var a = PedidoEntrega(301, "I");
            var b = PedidoEntrega(302, "I");

            var paraProduzir = Servico().ListarPedidosParaProduzir();
            Assert.True(paraProduzir.Success, paraProduzir.ErrorMessage);
            Assert.Equal(new[] { a, b }, paraProduzir.Model.Select(p => p.orderId).Where(id => id == a || id == b).ToArray());

            var grupo = await Servico().AgruparPedidosManual(new[] { a, b }, usuario, null);
            Assert.True(grupo.Success, grupo.ErrorMessage);

            var emProducao = await Servico().ListarPedidosEmProducao();
            Assert.True(emProducao.Success, emProducao.ErrorMessage);
            var itens = Assert.Single(emProducao.Model, g => g.groupId == grupo.Model).items;
            Assert.Equal(new[] { a, b }, itens.Select(i => i.orderId).ToArray());
            Assert.Equal(new int?[] { 1, 2 }, itens.Select(i => i.sequence).ToArray());
            Assert.Equal("TP-Rua, 301, Centro", itens[0].orderDeliveryAddress);
            Assert.Equal(-27.5, itens[0].lat);
            Assert.DoesNotContain(Servico().ListarPedidosParaProduzir().Model, p => p.orderId == a || p.orderId == b);
        }

        // Só pedidos "I" entram num grupo (e nada é gravado); desagrupar o último pedido devolve-o a
        // Para Produzir e exclui o grupo.
        [Fact]
        public async Task AgrupamentoRecusaStatusForaDeIEDesagruparExcluiGrupoVazio()
        {
            var novo = PedidoEntrega(303, "I");
            var saiu = PedidoEntrega(304, "S");

            var recusado = await Servico().AgruparPedidosManual(new[] { novo, saiu }, usuario, null);
            Assert.False(recusado.Success);
            Assert.Contains(Servico().ListarPedidosParaProduzir().Model, p => p.orderId == novo);

            var grupo = await Servico().AgruparPedidosManual(new[] { novo }, usuario, null);
            var desfeito = await Servico().DesagruparPedido(novo, usuario);

            Assert.True(desfeito.Success, desfeito.ErrorMessage);
            Assert.Contains(Servico().ListarPedidosParaProduzir().Model, p => p.orderId == novo);
            Assert.NotNull(banco.Ler("select DATADELETE from GRUPOENTREGA where CODIGO = @p0", grupo.Model));
        }

        // Saiu para entrega (S), como o desktop o marca (VendaHubService.AtualizarStatus): o grupo vai para Para Entrega.
        [Fact]
        public async Task PedidoAgrupadoQueSaiuParaEntregaVaiParaEntrega()
        {
            var pedido = PedidoEntrega(305, "I");
            var grupo = await Servico().AgruparPedidosManual(new[] { pedido }, usuario, null);

            var saiu = new ServiceFactory(null, fixture.ConnectionString).CriarVendaHubService().AtualizarStatus(pedido, new AtualizacaoStatusParam("S"));

            Assert.True(saiu.Success, saiu.Message);
            Assert.Equal("S", banco.Ler("select STATUS from DELIVERY where CODIGOPEDIDO = @p0", pedido));
            var paraEntrega = await Servico().ListarPedidosParaEntrega();
            Assert.Contains(pedido, Assert.Single(paraEntrega.Model, g => g.groupId == grupo.Model).items.Select(i => i.orderId));
        }

        // O entregador dado a um pedido (VendaHubService.VincularColaborador, como o desktop o atribui) vai, com o Smart
        // Delivery ativo, para os demais pedidos do grupo; o grupo que saiu mostra o seu nome.
        [Fact]
        public async Task EntregadorDeUmPedidoVaiParaOGrupo()
        {
            var a = PedidoEntrega(306, "I");
            var b = PedidoEntrega(307, "I");
            var entregador = banco.Inserir("insert into CONTATOS (NOME, TIPO, FONEPRINCIPAL, LIMITECREDITOCONTACORRENTE, BLOQUEARVENDAAPOSLIMITE, SALDOATUALCONTACORRENTE, COMISSAOCOLABORADOR, ICMSDESONDIMINUIVALORNF) values ('TP-Entregador', 'F', '48999990000', 0, 'N', 0, 0, 0) returning CODIGO");
            banco.Ler("update PEDIDOS set NUMERO = 0 where CODIGO in (@p0, @p1)", a, b); // o número dos pedidos de entrega
            var grupo = await Servico().AgruparPedidosManual(new[] { a, b }, usuario, null);
            var factory = new ServiceFactory(null, fixture.ConnectionString);
            factory.CriarConfiguracaoService().Salvar(ParametrosEnum.SdAtivo, true);
            ConfiguracaoFlyweight.GetSmartDeliveryConfig(true);
            try
            {
                var atribuido = factory.CriarVendaHubService().VincularColaborador(a, new AtualizacaoColaboradorParam { CodigoColaborador = entregador });
                factory.CriarVendaHubService().AtualizarStatus(a, new AtualizacaoStatusParam("S"));

                Assert.True(atribuido.Success, atribuido.Message);
                Assert.Equal(entregador, banco.Inserir("select CODIGOCOLABORADOR from PEDIDOS where CODIGO = @p0", b));
                var paraEntrega = await Servico().ListarPedidosParaEntrega();
                Assert.Equal("TP-Entregador", Assert.Single(paraEntrega.Model, g => g.groupId == grupo.Model).groupDeliveryManName);
            }
            finally
            {
                factory.CriarConfiguracaoService().Salvar(ParametrosEnum.SdAtivo, false);
                ConfiguracaoFlyweight.GetSmartDeliveryConfig(true);
            }
        }

        // Painel Meu Delivery: um tamanho sem preço de custo e um pedido de entrega ainda sem total entram nos rankings.
        [Fact]
        public void RankingsAceitamTamanhoSemCustoEPedidoSemTotal()
        {
            ItemVendido(PedidoEntrega(309, "I"), "TP-Sem Custo");

            Assert.Contains(Painel().GetRankingProdutos(DateTime.Today, DateTime.Today.AddDays(1), null, null, default, null, 1000, true).TopProdutos, p => p.Nome == "TP-Sem Custo");
            Assert.Contains(Painel().GetRankingClientes(DateTime.Today, DateTime.Today.AddDays(1), null, null, default, 1000, true).TopClientes, c => c.Nome == "TP-Cliente 309");
        }

        // Painel Meu Delivery: o ranking de produtos de outro período lê os pedidos desse período, sem forçar a atualização.
        [Fact]
        public void RankingDeProdutosSegueOPeriodoDado()
        {
            var nome = "TP-Ranking " + Guid.NewGuid().ToString("N").Substring(0, 8);
            ItemVendido(PedidoEntrega(308, "E"), nome);
            var painel = Painel();

            painel.GetRankingProdutos(new DateTime(2000, 1, 1), new DateTime(2000, 1, 2), null, null, default, null, 1000, false);
            var ranking = painel.GetRankingProdutos(DateTime.Today, DateTime.Today.AddDays(1), null, null, default, null, 1000, false);

            Assert.Contains(ranking.TopProdutos, p => p.Nome == nome);
        }

        // Painel Meu Delivery: um item que tem o detalhe e também o código do produto conta uma vez no ranking de produtos.
        [Fact]
        public void ItemComDetalheECodigoDoProdutoContaUmaVez()
        {
            var nome = "TP-Ranking " + Guid.NewGuid().ToString("N").Substring(0, 8);
            ItemVendido(PedidoEntrega(310, "E"), nome);
            banco.Ler("update ITENSPEDIDO set CODIGOPRODUTO = (select CODIGOPRODUTO from PRODUTODETALHE where CODIGO = ITENSPEDIDO.CODIGOPRODUTODETALHE) where NOMEPRODUTO = @p0", nome);

            var ranking = Painel().GetRankingProdutos(DateTime.Today, DateTime.Today.AddDays(1), null, null, default, null, 1000, true);

            Assert.Equal(2, Assert.Single(ranking.TopProdutos, p => p.Nome == nome).QuantidadeVendida);
        }
    }
}
