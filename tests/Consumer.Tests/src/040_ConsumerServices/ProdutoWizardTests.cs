/*
 * Covers the catalogue and question-wizard services as the Comanda uses them. The tests list
 * categories and products, read a product detail with its questions and options, validate chosen
 * answers against question and option limits, list the complements on sale, and write a
 * wizard-built pizza as order items. Rows are seeded straight into the test database through
 * TpBanco and the Pergunta and Opcao helpers. A paused or deleted variant sits next to each valid
 * row, so the tests show what the services leave out. The last test compares the item types
 * written by the newer wizard path with those the older WizardService computes for the same
 * choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.Services;
using Consumer.Services.V20;
using Consumer.Tests.Data;
using Xunit;

namespace Consumer.Tests.Servicos
{
    [Collection("ConsumerDb")]
    public class ProdutoWizardTests
    {
        private readonly ConsumerDbFixture fixture;
        /// <summary>
        /// Seed inserts and raw checks in this class all go through this TpBanco, which is bound to
        /// the fixture connection.
        /// </summary>
        private readonly TpBanco banco;
        private readonly ServiceFactory factory;

        public ProdutoWizardTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
            banco = new TpBanco(fixture.ConnectionString);
            factory = new ServiceFactory(null, fixture.ConnectionString);
            // Configurar runs on the factory in the constructor, before any test asks it for
            // services.
            banco.Configurar(factory);
        }

        /// <summary>
        /// Creates a question with minimum and maximum answer counts and item limits of zero. It
        /// links the question to the product detail at the given ORDEM, which sets its place among
        /// that detail's questions.
        /// </summary>
        private int Pergunta(int detalhe, string descricao, int ordem, int min, int max) {
            var pergunta = banco.Inserir("insert into WIZARDPERGUNTAS (DESCRICAO, QTDRESPOSTASMIN, QTDRESPOSTASMAX, QTDITENSMIN, QTDITENSMAX, DATAINSERT) values (@p0, @p1, @p2, 0, 0, @p3) returning CODIGO", descricao, min, max, DateTime.Now);
            banco.Inserir("insert into WIZARD (CODIGOPRODUTODETALHE, CODIGOWIZARDPERGUNTA, DATAINSERT, ORDEM) values (@p0, @p1, @p2, @p3) returning CODIGO", detalhe, pergunta, DateTime.Now, ordem);
            return pergunta;
        }

        /// <summary>
        /// Adds an option to a question that points either at a product detail or carries only an
        /// OBSERVACAO text. A qtdMax of 0 means no per-option cap is set, and a date in excluida
        /// fills DATADELETE.
        /// </summary>
        private int Opcao(int pergunta, int? detalhe, string observacao, int qtdMax = 0, DateTime? excluida = null) =>
            banco.Inserir("insert into WIZARDOPCOES (CODIGOWIZARDPERGUNTA, CODIGOPRODUTODETALHE, OBSERVACAO, QTDMIN, QTDMAX, MULTIPLODE, DATAINSERT, DATADELETE) values (@p0, @p1, @p2, 0, @p3, 1, @p4, @p5) returning CODIGO",
                pergunta, detalhe, observacao, qtdMax, DateTime.Now, excluida);

        // Comanda: categorias da plataforma, produtos da categoria, detalhe do produto e o wizard
        // (PedidoBridge.CriarWizardViewModel): perguntas em ordem, tipo de resposta e opções à venda.
        [Fact]
        public void CardapioListaProdutoEWizardComOpcoesAVenda()
        {
            var etiqueta = banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('TP-Lanches', 'P', 1) returning CODIGO");
            var produto = banco.Produto(etiqueta, "TP-Burger", 20m);
            var detalhe = banco.Detalhe(produto, 20m);
            // TP-Antigo is created with the extra "S" argument and must be missing from the
            // comanda listing checked below.
            banco.Produto(etiqueta, "TP-Antigo", 5m, "S");
            banco.Inserir("insert into PRODUTODETALHEWIZARD (CODIGOPRODUTODETALHE, TITULO, STATUS, DATAINSERT) values (@p0, 'TP', 1, @p1) returning CODIGOPRODUTODETALHE", detalhe, DateTime.Now);
            var bacon = banco.ProdutoComDetalhe(etiqueta, "TP-Bacon", 3m);
            // The cheese detail gets a date, the same argument that
            // ComplementoPausadoNaoEstaAVenda uses to pause a detail.
            var queijo = banco.ProdutoComDetalhe(etiqueta, "TP-Queijo", 2m, DateTime.Now);

            var adicionais = Pergunta(detalhe, "TP-Adicionais", 2, 0, 2);
            var opBacon = Opcao(adicionais, bacon, null);
            Opcao(adicionais, queijo, null);
            // This second bacon option is already deleted; only the live one may come back.
            Opcao(adicionais, bacon, null, excluida: DateTime.Now);
            // Ponto gets ORDEM 1 and Adicionais gets ORDEM 2, so ponto must be returned first even
            // though it was inserted later.
            var ponto = Pergunta(detalhe, "TP-Ponto", 1, 1, 1);
            Opcao(ponto, null, "Mal passado");
            // This question's only option is the paused cheese detail, and its code is absent from
            // the expected question list.
            var soPausadas = Pergunta(detalhe, "TP-Pausadas", 3, 0, 1);
            Opcao(soPausadas, queijo, null);

            var info = factory.CriarProdutoInfoService();
            var perguntaService = factory.CriarPerguntaService();

            var categorias = info.ListarCategoria(TiposCategoria.Produtos, PlataformaVendaProdutos.ComandaMobile);
            Assert.True(categorias.Success, categorias.Message);
            Assert.Contains(categorias.Model, c => c.Chave == etiqueta);
            // The listing for this etiqueta returns TP-Bacon, TP-Burger and TP-Queijo in name
            // order, without TP-Antigo. The paused cheese detail does not remove its product from
            // the list.
            using (var db = new ConsumerContext(fixture.ConnectionString))
                Assert.Equal(new[] { "TP-Bacon", "TP-Burger", "TP-Queijo" },
                    db.PRODUTOS.ListarComanda().Where(p => p.CODIGOETIQUETA == etiqueta).Select(p => p.NOME).ToArray());

            var produtoDetalhe = info.ObterProdutoDetalhe(produto, OpcoesCodigoProduto.Produto);
            Assert.True(produtoDetalhe.Success, produtoDetalhe.Message);
            Assert.Equal(detalhe, produtoDetalhe.Model.Codigo);
            Assert.Equal(20m, produtoDetalhe.Model.PrecoVenda);
            Assert.True(info.VerificarPerguntasAtivas(detalhe).Model);

            var codigos = perguntaService.SelecionarCodigoPerguntas(detalhe);
            Assert.True(codigos.Success, codigos.Message);
            // Exactly the two questions with something to offer come back, ordered by ORDEM.
            Assert.Equal(new[] { ponto, adicionais }, codigos.Model.ToArray());

            var perguntaPonto = perguntaService.SelecionarPergunta(ponto).Model;
            // A text-only option gives answer type TipoNenhum. A minimum and maximum of 1 produce
            // the single mandatory-choice instruction.
            Assert.Equal(WizardTiposRespostas.TipoNenhum, perguntaPonto.TipoResposta);
            Assert.Equal("Escolha 1 item obrigatório", perguntaPonto.Instrucoes);
            Assert.Equal(new[] { "Mal passado" }, perguntaService.ListarOpcoes(ponto, perguntaPonto.TipoResposta).Model.Select(o => o.RespostaDescricao).ToArray());

            var perguntaAdicionais = perguntaService.SelecionarPergunta(adicionais).Model;
            Assert.Equal(WizardTiposRespostas.TipoProduto, perguntaAdicionais.TipoResposta);
            var opcoes = perguntaService.ListarOpcoes(adicionais, perguntaAdicionais.TipoResposta);
            Assert.True(opcoes.Success, opcoes.Message);
            // Of three options, the deleted bacon and the paused cheese are dropped. Only the live
            // bacon option remains, priced at its detail's 3.00.
            var opcao = Assert.Single(opcoes.Model);
            Assert.Equal(opBacon, opcao.Codigo);
            Assert.Equal(3m, opcao.PrecoVenda);
            Assert.Equal(bacon, opcao.CodigoProdutoDetalhe);
        }

        // Limites da pergunta (respostas) e da opção (QTDMAX) somam as mensagens; dentro deles não há erro.
        // Complementos à venda do detalhe (ListarComplementosPorProdutoDetalheVenda): o complemento pausado fica de fora.
        [Fact]
        public void ComplementoPausadoNaoEstaAVenda()
        {
            var etiqueta = banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('TP-Complementos', 'P', 1) returning CODIGO");
            var pizza = banco.ProdutoComDetalhe(etiqueta, "TP-Pizza", 40m);
            // Each complement is a product changed to ProdutoTipos.Complemento, with its own
            // detail that is paused when a date is passed. It is linked to the pizza detail
            // through PRODUTODETALHECOMPLEMENTO.
            int Complemento(string nome, DateTime? pausado)
            {
                var produto = banco.Produto(etiqueta, nome, 4m);
                banco.Ler("update PRODUTOS set CODIGOPRODUTOTIPO = @p0 where CODIGO = @p1", (int)ProdutoTipos.Complemento, produto);
                var complemento = banco.Detalhe(produto, 4m, pausado);
                banco.Inserir("insert into PRODUTODETALHECOMPLEMENTO (CODIGOPRODUTODETALHE, CODIGOPRODUTODETALHECOMPLEMENTO) values (@p0, @p1) returning CODIGO", pizza, complemento);
                return complemento;
            }
            var borda = Complemento("TP-Borda", null);
            Complemento("TP-Catupiry", DateTime.Now);

            var complementos = factory.CriarProdutoService().ListarComplementosPorProdutoDetalheVenda(new[] { pizza }, PlataformaVendaProdutos.ComandaMobile);

            Assert.True(complementos.Success, complementos.Message);
            // Two complements are linked to the pizza, but only the unpaused border comes back.
            Assert.Equal(new[] { borda }, complementos.Model.Select(c => c.CodigoProdutoDetalhe).ToArray());
        }

        [Fact]
        public void ValidarPerguntaAplicaLimitesDaPerguntaEDaOpcao()
        {
            var etiqueta = banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('TP-Bebidas', 'P', 2) returning CODIGO");
            var detalhe = banco.ProdutoComDetalhe(etiqueta, "TP-Suco", 8m);
            // The question allows exactly one answer. Laranja is capped at QTDMAX 1, while Uva has
            // no cap.
            var pergunta = Pergunta(detalhe, "TP-Sabor", 1, 1, 1);
            var laranja = Opcao(pergunta, null, "Laranja", qtdMax: 1);
            var uva = Opcao(pergunta, null, "Uva");
            var service = factory.CriarPerguntaService();

            // A single Uva answer of quantity 1 is within every limit.
            var ok = service.ValidarPergunta(pergunta, new List<WizardRespostaEscolhida> { new WizardRespostaEscolhida { CodigoOpcao = uva, Quantidade = 1 } });
            var vazio = service.ValidarPergunta(pergunta, new List<WizardRespostaEscolhida>());
            var demais = service.ValidarPergunta(pergunta, new List<WizardRespostaEscolhida>
            {
                new WizardRespostaEscolhida { CodigoOpcao = uva, Quantidade = 1 },
                new WizardRespostaEscolhida { CodigoOpcao = laranja, Quantidade = 2 },
            });

            Assert.True(ok.Success, ok.Message);
            // A valid answer set gives Success with a null Model, not true.
            Assert.Null(ok.Model);
            Assert.Equal(new[] { "Selecione no mínimo 1 item." }, vazio.ErrorMessages.ToArray());
            // Two answers break the question maximum of 1, and Laranja at quantity 2 breaks its
            // cap, which adds two messages for that option. All three messages must come in this
            // order.
            Assert.Equal(new[] { "Selecione no máximo 1 item.", "Laranja: Escolha apenas um item.", "Laranja: Escolha no máximo 1 itens." }, demais.ErrorMessages.ToArray());
            Assert.False(demais.Model);
        }

        // Pizza de dois sabores com um complemento pelo wizard da Comanda (PedidoBridge.CriarEstruturasWizard: WizardService
        // V20, cálculo e AdicionarItem): grava os tipos que o Wizard legado (cardápio) dá às mesmas linhas.
        [Fact]
        public void WizardDaComandaGravaOsTiposDoWizardLegado()
        {
            var etiqueta = banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('TP-Pizzas', 'P', 3) returning CODIGO");
            var personalizado = banco.Inserir("insert into PRODUTOPERSONALIZADO (DESCRICAO, DATAINSERT) values ('TP-Pizza', @p0) returning CODIGO", DateTime.Now);
            // The size allows two parts and is set below on both flavour details, so they can
            // share one pizza.
            var tamanho = banco.Inserir("insert into PRODUTOTAMANHO (CODIGOPRODUTOPERSONALIZADO, DESCRICAO, SIGLA, DATAINSERT, QTDMAXIMAPARTES) values (@p0, 'Grande', 'G', @p1, 2) returning CODIGO", personalizado, DateTime.Now);
            var calabresa = banco.ProdutoComDetalhe(etiqueta, "TP-Calabresa", 40m);
            var mussarela = banco.ProdutoComDetalhe(etiqueta, "TP-Mussarela", 50m);
            banco.Ler("update PRODUTODETALHE set CODIGOPRODUTOTAMANHO = @p0 where CODIGO in (@p1, @p2)", tamanho, calabresa, mussarela);
            // The flavours and the border get their product type codes through direct updates
            // after the helpers create them.
            banco.Ler("update PRODUTOS set CODIGOPRODUTOTIPO = 5 where CODIGO in (select CODIGOPRODUTO from PRODUTODETALHE where CODIGO in (@p0, @p1))", calabresa, mussarela);
            var borda = banco.ProdutoComDetalhe(etiqueta, "TP-Borda", 6m);
            banco.Ler("update PRODUTOS set CODIGOPRODUTOTIPO = 3 where CODIGO = (select CODIGOPRODUTO from PRODUTODETALHE where CODIGO = @p0)", borda);
            // The border question hangs off calabresa, the first flavour, and the border detail is
            // its only option.
            var opcaoBorda = Opcao(Pergunta(calabresa, "TP-Borda?", 1, 0, 1), borda, null);
            WizardRespostaEscolhida Complemento() => new WizardRespostaEscolhida { TipoResposta = WizardTiposRespostas.Complemento, CodigoOpcao = opcaoBorda, CodigoProdutoDetalhe = borda, Descricao = "TP-Borda", Quantidade = 1, ValorUnitario = 6m };
            // Mussarela is the second half: a ProdutoPrincipal part with quantity 0 at 50.00.
            WizardRespostaEscolhida Parte() => new WizardRespostaEscolhida { TipoResposta = WizardTiposRespostas.ProdutoPrincipal, CodigoProdutoDetalhe = mussarela, Descricao = "TP-Mussarela", Quantidade = 0, ValorUnitario = 50m };

            // The older WizardService builds the expected rows from calabresa as the parent item,
            // the border complement and the mussarela part. Only their CODIGOITEMPEDIDOTIPO values
            // are used.
            var legado = new ServiceCreator(null, new ConsumerContext(fixture.ConnectionString)).CriarWizardService().ObterItensParaInsercao(
                new List<WizardRespostaEscolhida> { new WizardRespostaEscolhida { ItemPai = true, CodigoProdutoDetalhe = calabresa, Quantidade = 1, ValorUnitario = 40m }, Complemento() },
                null, new List<WizardRespostaEscolhida> { Parte() });

            var wizard = factory.CriarWizardService();
            var hub = factory.CriarVendaHubService();
            // The newer path builds the choice list from the same answers and formats it into
            // structures. Each structure is then priced with CalcularValorEstrutura and added to a
            // new order on table 151.
            var escolha = wizard.CriarListaEscolhas(calabresa, new List<WizardRespostaEscolhida> { Complemento() }, new List<WizardRespostaEscolhida> { Parte() });
            Assert.True(escolha.Success, escolha.Message);
            var estruturas = wizard.FormatarRespostasParaInsercao(new FormatacaoRespostaParam { Escolha = escolha.Model, Origem = PedidoOrigens.PDVScreenPreparos, Quantidade = 1 });
            Assert.True(estruturas.Success, estruturas.Message);
            var pedido = hub.Criar(new NovoPedidoParam { NumeroMesaComanda = 151, Tipo = PedidosTipo.Mesa, Origem = PedidoOrigens.PDVScreenPreparos, Tag = "M-NV" });
            Assert.True(pedido.Success, pedido.Message);
            foreach (var estrutura in estruturas.Model)
            {
                var calculada = hub.CalcularValorEstrutura(estrutura);
                Assert.True(calculada.Success, calculada.Message);
                var item = hub.AdicionarItem(pedido.Model, new NovoItemParam { Origem = PedidoOrigens.PDVScreenPreparos, OrigemOperacao = OrigemOperacao.HubPDV, AtribuiPrecoTamanho = true }, calculada.Model);
                Assert.True(item.Success, item.Message);
            }

            var pizza = legado[0];
            // Tipo lists the distinct item type codes among the order's live lines that match the
            // filter, with @p1 bound to the border detail. Convert.ToInt32 succeeds only when
            // those lines all share one type.
            int? Tipo(string linhas) => (int?)Convert.ToInt32(banco.Ler("select list(distinct CODIGOITEMPEDIDOTIPO) from ITENSPEDIDO where CODIGOPEDIDO = @p0 and DATADELETE is null and " + linhas, pedido.Model, borda));
            // Root lines other than the border must carry the older path's parent type, and child
            // lines other than the border its second item's type. The border line must carry the
            // type of the parent's single child.
            Assert.Equal(pizza.CODIGOITEMPEDIDOTIPO, Tipo("CODIGOPAI is null and CODIGOPRODUTODETALHE <> @p1"));
            Assert.Equal(legado[1].CODIGOITEMPEDIDOTIPO, Tipo("CODIGOPAI is not null and CODIGOPRODUTODETALHE <> @p1"));
            Assert.Equal(pizza.ITENSPEDIDOFILHOS.Single().CODIGOITEMPEDIDOTIPO, Tipo("CODIGOPRODUTODETALHE = @p1"));
        }
    }
}
