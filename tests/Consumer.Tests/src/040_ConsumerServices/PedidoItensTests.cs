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
        private readonly ConsumerDbFixture banco;
        private readonly LogTeste log = new LogTeste();
        private readonly IServiceFactory fabrica;
        private readonly int produto;

        public PedidoItensTests(ConsumerDbFixture banco)
        {
            this.banco = banco;
            fabrica = new ServiceFactory(log, banco.ConnectionString) { OrigemOperacao = OrigemOperacao.Mobile };
            new TpBanco(banco.ConnectionString).Configurar((ServiceFactory)fabrica);
            var agora = DateTime.Now;
            produto = Convert.ToInt32(Ler("select first 1 CODIGO from PRODUTOS where NOME = 'Suco Pedido'") ?? 0);
            if (produto == 0)
            {
                var etiqueta = Ler("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Bebidas Pedido', 'P', 1) returning CODIGO");
                produto = Convert.ToInt32(Ler("insert into PRODUTOS (COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, CODIGOETIQUETA, NOME, PRECOVENDA, PRECOCUSTO, ESTOQUEMINIMO, ESTOQUEATUAL, ESTOQUECONTROLADO, DESCONTINUADO, ITEMCOZINHA, ISENTOTAXASERVICO, UTILIZANFCE, USACONFIGICMS, PERSONALIZAVEL, ORDEM, CODIGOPRODUTOTIPO) "
                    + "values ('S', 'S', 'N', @p0, 'Suco Pedido', 7.5, 2, 0, 0, 'N', 'N', 'N', 'N', 0, 0, false, 1, 1) returning CODIGO", etiqueta));
                Ler("insert into PRODUTODETALHE (CODIGOPRODUTO, PRECOVENDA, PRECOCUSTO, ESTOQUECONTROLADO, DATAINSERT, DESKTOP, COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, TOTEM) values (@p0, 7.5, 2, false, @p1, true, true, true, false, false)", produto, agora);
            }
        }

        private object Ler(string sql, params object[] valores) => new TpBanco(banco.ConnectionString).Ler(sql, valores);

        private T Ok<T>(Consumer.CommonObjects.Responses.SingleResponse<T> r)
        {
            Assert.True(r.Success, r.Message + " " + string.Join(" | ", log.Erros));
            return r.Model;
        }

        private List<T> Ok<T>(Consumer.CommonObjects.Responses.ListResponse<T> r)
        {
            Assert.True(r.Success, r.Message + " " + string.Join(" | ", log.Erros));
            return r.Model.ToList();
        }

        /// <summary>Create + Review da Comanda: pedido da mesa (em memória, depois gravado) e um item.</summary>
        private int AbrirComItem(int mesa, decimal qtd)
        {
            var hub = fabrica.CriarVendaHubService();
            Assert.Null(Ok(hub.SelecionarNumeroAberto(mesa)));
            Assert.True(Ok(hub.VerificarMesaComandaDisponivel(mesa)));
            var memoria = Ok(hub.CriarMobileMemoria(new NovoPedidoParam { NumeroMesaComanda = mesa, Tipo = PedidosTipo.Mesa, Origem = PedidoOrigens.ComandaMobile, Tag = "M-NV" }));
            var estrutura = Ok(hub.CriarNovaEstrutura(new CriarEstruturaItemParam { CodigoProduto = produto, Quantidade = qtd, CalcularTotais = true, Origem = PedidoOrigens.ComandaMobile }));
            var codigo = Ok(hub.Criar(new NovoPedidoParam { NumeroMesaComanda = memoria.Numero, Tipo = memoria.TipoEnum, Origem = PedidoOrigens.PDVScreenPreparos, Tag = "M-NV", QtdPessoas = 1 }));
            Ok(hub.AdicionarItem(codigo, new NovoItemParam { InserirMensagemNotificacao = true, Origem = PedidoOrigens.PDVScreenPreparos, OrigemOperacao = OrigemOperacao.HubPDV, AtribuiPrecoTamanho = true }, estrutura));
            return codigo;
        }

        [Fact]
        public void AbrePedidoNaMesaComItemELeTotal()
        {
            var hub = fabrica.CriarVendaHubService();
            var codigo = AbrirComItem(101, 2);

            Assert.Equal(codigo, Ok(hub.SelecionarNumeroAberto(101)).Codigo);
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
            var novo = new NovoPedidoParam { NumeroMesaComanda = 102, Tipo = PedidosTipo.Mesa, Origem = PedidoOrigens.PDVScreenPreparos, Tag = "M-NV" };
            var vazio = Ok(hub.Criar(novo));

            Assert.False(Ok(hub.VerificarMesaComandaDisponivel(102)));
            Assert.False(hub.Criar(novo).Success);
            Assert.True(Ok(hub.ExcluirPedidoSemItens(vazio, new ExcluirPedidoSemItensParam())));
            Assert.True(Ok(hub.VerificarMesaComandaDisponivel(102)));

            var comItem = AbrirComItem(102, 1);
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

            var memoria = estrutura.Clone();
            memoria.Principal.Item.Quantidade = 4;
            Assert.Equal(30m, Ok(hub.CalcularValorEstrutura(memoria)).Principal.Item.ValorTotal);

            var item = Ok(hub.AlterarQuantidadeItem(estrutura.Principal.Item.Codigo, new VendaAlteracaoQuantidadeItemParam { NovaQuantidade = 3, Origem = PedidoOrigens.ComandaMobile }));
            Assert.Equal(22.5m, Ok(hub.Selecionar(codigo)).ValorTotalItens);

            Assert.True(hub.ExcluirItem(item, new VendaExclusaoItemParam { Motivo = "teste" }).Success, string.Join(" | ", log.Erros));
            Assert.Equal(0m, Ok(hub.Selecionar(codigo)).ValorTotalItens.GetValueOrDefault());
        }
    }
}
