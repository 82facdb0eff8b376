/*
 * Serves the menu's product-customization screen and adds the customized product to the order held
 * in the session. The GET Add loads one product detail and builds a ProdutoDetalheViewModel from
 * it. That model holds the parts that can share the item, the complements, the wizard questions
 * with their options, and the notes for the categories involved. The POST Add turns the submitted
 * choices into WizardRespostaEscolhida entries and checks each question with validarPergunta,
 * which uses validarOpcao for each option. A wizard service converts the entries into ITENSPEDIDO
 * rows. The action then adds the rows, complements and notes to the order, giving codes as one
 * more than the current highest. Both actions catch any exception, show its message and redirect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using CALVONO.Consumer.Mobile.Models;
using CALVONO.Consumer.Mobile.Controllers;
using Consumer.Resources.Mobile.Cardapio.Controllers;
using Consumer.CommonObjects.Resultados;
using Consumer.Services.Config;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers
{
    public class WizardController : BaseController
    {
        /// <summary>
        /// Shows the customization page for product id. When codigoTamanho is given, it takes the
        /// detail row of that size. Otherwise it takes the first detail row of the product. If no
        /// row is found, the exception goes to the catch below, which sends the user to the home
        /// page.
        /// </summary>
        public ActionResult Add(int id, int? codigoTamanho = null)
        {
            try
            {
                PRODUTODETALHE produtoDetalheDb = null;
                if (codigoTamanho != null)
                {
                    produtoDetalheDb = db.PRODUTODETALHE.FirstOrDefault(p => p.CODIGOPRODUTO == id && p.CODIGOPRODUTOTAMANHO == codigoTamanho);
                }
                else
                {
                    produtoDetalheDb = db.PRODUTODETALHE.FirstOrDefault(p => p.CODIGOPRODUTO == id);
                }

                if (produtoDetalheDb == null)
                    throw new Exception(WizardControllerRes.ProdutoNaoEncontrado);

                // Two configuration flags tell the view whether to show the product image and the
                // product description.
                ConfiguracaoService configService = new ConfiguracaoService(null, db);
                ViewBag.ExibirImagemDetalhe = configService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirImagemDetalhe).Model;
                ViewBag.ExibirDescricaoDetalhe = configService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirDescricaoDetalhe).Model;

                var model = new ProdutoDetalheViewModel
                {
                    CodigoProdutoDetalhe = produtoDetalheDb.CODIGO,
                    CodigoProduto = produtoDetalheDb.CODIGOPRODUTO,
                    Nome = produtoDetalheDb.NomeExtendidoTamanho,
                    Descricao = produtoDetalheDb.PRODUTOS.DESCRICAO.ToStringOrEmptyString(),
                    PrecoVenda = produtoDetalheDb.PRECOVENDA,
                };

                // For a sized product, the first list of possible parts comes from the custom
                // product of that size and excludes the product itself. It is limited to the
                // regular order platform.
                if(produtoDetalheDb.PRODUTOTAMANHO != null)
                {
                    model.TodasPartes = db.PRODUTODETALHE
                                        .ListarProdutosDetalhePossiveisMeioMeioParaVenda(
                                            produtoDetalheDb.PRODUTOTAMANHO.CODIGOPRODUTOPERSONALIZADO,
                                            produtoDetalheDb.CODIGOPRODUTO,
                                            PlataformaVendaProdutos.PedidoComum)
                                        .Select(c => new ProdutoTamanhoViewModel
                                        {
                                            Codigo = c.CODIGO,
                                            CodigoCategoria = c.PRODUTOS.CODIGOETIQUETA,
                                            Descricao = c.PRODUTOS.NOME,
                                            Valor = c.PRECOVENDA,
                                            CodigoTamanho = c.PRODUTOTAMANHO.CODIGO,
                                            Sigla = c.PRODUTOTAMANHO.SIGLA
                                        })
                                        .ToList();
                }

                // Wizards: Complementos
                var serviceFactory = AppFacade.CriarServiceFactory();
                var produtoHubService = serviceFactory.CriarProdutoHubService();
                var produtoInfoService = serviceFactory.CriarProdutoInfoService();
                var perguntaService = serviceFactory.CriarPerguntaService();

                // Complements are the product details attached to this detail. Each becomes a
                // ProdutoViewModel carrying the detail code, the product name and the value.
                var listarDetalhesPorProdutoResult = produtoHubService.RetornaProdutosDetalheComplementoAtribuidosEmProduto(produtoDetalheDb.CODIGO);
                listarDetalhesPorProdutoResult.ThrowWhenFalse();
                model.TodosComplementos = listarDetalhesPorProdutoResult.Model.Select(c =>
                {
                    return new ProdutoViewModel
                    {
                        Codigo = c.CodigoProdutoDetalhe,
                        Descricao = c.NomeProduto,
                        Valor = c.Valor
                    };
                }).ToList();

                // The image is looked up by product code and falls back to the default 0.png when
                // the file does not exist. With a debugger attached, the file is checked under a
                // fixed local site folder and the URL gets a local host prefix. Otherwise the file
                // is checked under the site root through Server.MapPath.
                string imageUrl = $"/Content/Images/Cardapio/{ produtoDetalheDb.CODIGOPRODUTO }.jpg";
                if (Debugger.IsAttached)
                    model.UrlImage = "http://localhost:8080" + (System.IO.File.Exists("C:/Sites/ComandaMobile" + imageUrl)? imageUrl : "/Content/Images/Cardapio/0.png");

                else
                    model.UrlImage = System.IO.File.Exists(Server.MapPath(imageUrl)) ? imageUrl : "/Content/Images/Cardapio/0.png";

                // Se houver partes cadastradas no tamanho, vou trazer elas para selecionar
                if (produtoDetalheDb.CODIGOPRODUTOTAMANHO != null)
                {
                    // When the size code is set, this list replaces the one built above. It holds
                    // only details of the same size and is sorted by description, and the quantity
                    // of parts allowed comes from the size.
                    var todasPartes = db.PRODUTODETALHE
                        .ListarProdutosDetalhePossiveisMeioMeioParaVenda(produtoDetalheDb.PRODUTOTAMANHO.CODIGOPRODUTOPERSONALIZADO, 0)
                        .Where(p => p.CODIGOPRODUTOTAMANHO == produtoDetalheDb.CODIGOPRODUTOTAMANHO)
                        .Select(c => new ProdutoTamanhoViewModel
                        {
                            Codigo = c.CODIGO,
                            CodigoCategoria = c.PRODUTOS.CODIGOETIQUETA,
                            Descricao = c.PRODUTOS.NOME,
                            Valor = c.PRECOVENDA,
                            CodigoTamanho = c.PRODUTOTAMANHO.CODIGO,
                            Sigla = c.PRODUTOTAMANHO.SIGLA
                        })
                        .ToList();

                    model.TodasPartes = todasPartes.OrderBy(p => p.Descricao).ToList();
                    model.QtdMaximaPartes = produtoDetalheDb.PRODUTOTAMANHO.QTDMAXIMAPARTES;
                }

                if (produtoDetalheDb.HasWizard())
                {
                    // Only wizards that are not deleted, and whose question is not deleted, are
                    // used, in ORDEM order. Each wizard produces one question in the model.
                    var wizards = produtoDetalheDb.PRODUTODETALHEWIZARD.WIZARD
                        .Where(w => !w.DATADELETE.HasValue && !w.WIZARDPERGUNTAS.DATADELETE.HasValue)
                        .ToList().OrderBy(o => o.ORDEM).ToList();

                    if (wizards == null)
                        throw new Exception(WizardControllerRes.SemPerg);

                    model.Perguntas = new List<WizardPerguntaViewModel>();

                    foreach (var w in wizards)
                    {
                        var pergunta = w.WIZARDPERGUNTAS;
                        var perguntaVm = new WizardPerguntaViewModel
                        {
                            CodigoPergunta = pergunta.CODIGO,
                            Descricao = pergunta.DESCRICAO,
                            QtdRespostaMin = pergunta.QTDRESPOSTASMIN,
                            QtdRespostaMax = pergunta.QTDRESPOSTASMAX,
                            QtdItensMin = pergunta.QTDITENSMIN,
                            QtdItensMax = pergunta.QTDITENSMAX,
                            TipoResposta = pergunta.TipoResposta,

                            // Esta property armazena em memoria (nao está no banco)
                            ColorHex = string.Format("#{0:x6}", Color.FromName(pergunta.ColorName).ToArgb()).Substring(3)
                        };

                        // The instructions for each question come from the question service, one
                        // call per question.
                        var instrucaoResult = perguntaService.ObterInstrucoes(pergunta.CODIGO);
                        instrucaoResult.ThrowWhenFalse();
                        perguntaVm.Instrucao = instrucaoResult.Model;

                        model.Perguntas.Add(perguntaVm);

                        // Options that are not deleted are listed in CODIGO order.
                        var opcoes = pergunta.WIZARDOPCOES
                            .Where(w => !w.DATADELETE.HasValue)
                            .ToList().OrderBy(op => op.CODIGO).ToList();

                        perguntaVm.Opcoes = new List<WizardOpcaoViewModel>();
                        foreach (var opcao in opcoes)
                        {
                            // An option linked to a product detail is skipped when that detail is
                            // deleted or paused. Options with no linked detail are always kept.
                            if(opcao.PRODUTODETALHE != null && (opcao.PRODUTODETALHE.DATADELETE != null || opcao.PRODUTODETALHE.DATAPAUSADO != null))
                            {
                                continue;
                            }

                            var opcaoVm = new WizardOpcaoViewModel
                            {
                                CodigoOpcao = opcao.CODIGO,
                                CodigoProdutoDetalhe = opcao.CODIGOPRODUTODETALHE,
                                Descricao = opcao.RespostaDescricao,
                                DescricaoCupom = opcao.OBSERVACAOCUPOM,
                                PrecoFormatado = opcao.PrecoDescricao,
                                PrecoVenda = opcao.PrecoVenda,
                                QtdItensMin = opcao.QTDMIN,
                                QtdItensMax = opcao.QTDMAX
                            };

                            perguntaVm.Opcoes.Add(opcaoVm);
                        }
                    }
                }

                // The note categories cover the main product's category plus the categories of
                // every possible part, and duplicates are removed before the lookup.
                List<int> codigosCategoriasMeioMeio = model.TodasPartes?.Select(p => p.CodigoCategoria).ToList() ?? new List<int>();
                codigosCategoriasMeioMeio.Add(produtoDetalheDb.PRODUTOS.CODIGOETIQUETA);

                // Example: the main category 5 and parts in categories 5 and 7 give [5, 7] to the
                // notes lookup.
                int[] categoriasDistintas = codigosCategoriasMeioMeio.Distinct().ToArray();


                var observacaoResult = produtoInfoService.ListarObservacaoCategorias(categoriasDistintas);
                observacaoResult.ThrowWhenFalse();
                model.TodasObservacoes = observacaoResult.Model.ToList();

                return View(model);
            }
            catch(Exception ex)
            {
                // Any failure while building the page is shown as a warning, and the user goes
                // back to the home page.
                Warning(ex.Message);
                return RedirectToAction("index", "home");
            }
        }

        /// <summary>
        /// Adds the customized product to the session order and answers with JSON on success. On
        /// any exception, it shows an error message and redirects to the GET Add for the same
        /// product and size.
        /// </summary>
        [Authorize(Roles = "Cliente")]
        [HttpPost]
        public ActionResult Add(ProdutoDetalheViewModel model)
        {
            // Each complement enters with this fixed quantity of one.
            const int multiplicador = 1;
            PRODUTODETALHE itemDb = null;

            try
            {
                var pedido = pedidoSession;

                // The detail is looked up again by the posted code, and deleted details are
                // excluded.
                itemDb = db.PRODUTODETALHE.SingleOrDefault(pd => pd.CODIGO == model.CodigoProdutoDetalhe && pd.DATADELETE == null);

                var respostasEscolhidas = new List<WizardRespostaEscolhida>();
                List<WizardRespostaEscolhida> respostasMeioMeio = null;

                // Principal
                {
                    // The main entry is marked ItemPai and always comes first in
                    // respostasEscolhidas. The code below relies on index 0 being this entry. A
                    // posted quantity below 1 becomes 1.
                    var itemPedido = new WizardRespostaEscolhida();
                    itemPedido.CodigoProdutoDetalhe = itemDb.CODIGO;
                    itemPedido.Descricao = itemDb.NomeExtendido;
                    itemPedido.TipoResposta = WizardTiposRespostas.Normal;
                    itemPedido.ValorUnitario = itemDb.PRECOVENDA;
                    itemPedido.Quantidade = model.Quantidade < 1 ? 1 : model.Quantidade;
                    itemPedido.ItemPai = true;

                    respostasEscolhidas.Add(itemPedido);
                }


                // Partes + Observacoes
                ITENSPEDIDO itemPizza = null;
                List<ITENSPEDIDO> itensPedidoAvulsos;
                // Parts are handled only when at least one posted part code is positive. Zero and
                // negative codes are ignored.
                if (model.SelectedPartes != null && model.SelectedPartes.Any(p => p > 0))
                {
                    // Valide se todas as partes tem o mesmo tamanho

                    List<WizardRespostaEscolhida> respostasPartes = new List<WizardRespostaEscolhida>();
                    respostasMeioMeio = new List<WizardRespostaEscolhida>();

                    foreach (var selectedParte in model.SelectedPartes.Where(p => p > 0))
                    {
                        // Each part is loaded with its product, size, custom product and two
                        // levels of recipe items.
                        var produtoDetalheParte = db.PRODUTODETALHE
                            .Include(pd => pd.PRODUTOS.PRODUTODETALHE)
                            .Include(pd => pd.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                            .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                            .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                            .FirstOrDefault(pd => pd.CODIGO == selectedParte);

                        // Every part must have the same size as the main item. A mismatch throws
                        // with both names, and the catch shows it.
                        if(itemDb.PRODUTOTAMANHO.CODIGO != produtoDetalheParte.PRODUTOTAMANHO.CODIGO)
                        {
                            throw new Exception($"O tamanho da parte selecionada ({produtoDetalheParte.NomeExtendido}) é diferente da principal ({itemDb.NomeExtendido}).");
                        }

                        var resposta = new WizardRespostaEscolhida();
                        resposta.TipoResposta = WizardTiposRespostas.Normal;
                        resposta.CodigoProdutoDetalhe = selectedParte;
                        resposta.Descricao = produtoDetalheParte.PRODUTOS.NOME;
                        // The quantity of a part starts at zero and is set by the share split
                        // below.
                        resposta.Quantidade = 0;
                        resposta.ValorUnitario = produtoDetalheParte.PRECOVENDA;

                        respostasPartes.Add(resposta);
                    }


                    if (respostasPartes.Count > 0)
                    {
                        // Se houver alguma observacao principal, ele vai ficar no principal e nao nas partes
                        var respostaPai = new WizardRespostaEscolhida();

                        respostaPai.TipoResposta = WizardTiposRespostas.Normal;
                        // The main item is added as the first share, with its own detail, name and
                        // price. It therefore counts when the quantity is divided.
                        respostaPai.CodigoProdutoDetalhe = respostasEscolhidas[0].CodigoProdutoDetalhe;

                        respostaPai.Descricao = itemDb.PRODUTOS.NOME;
                        respostaPai.ObservacaoCupom = itemDb.PRODUTOS.NOME;
                        respostaPai.ValorUnitario = respostasEscolhidas[0].ValorUnitario;

                        respostasPartes.Insert(0, respostaPai);

                        decimal qtdPartes = respostasPartes.Count;

                        // When the PIZZAVALORMAIOR setting is "S", every share takes the highest
                        // price among the shares. For example, a main item of 45 with parts of 40
                        // and 50 makes all three shares 50. Otherwise each share keeps its own
                        // price.
                        bool maisCaroPorPizza = db.CONFIG.FirstOrDefault().PIZZAVALORMAIOR == "S";

                        foreach (var r in respostasPartes)
                        {
                            // Each share is the ordered quantity divided by the number of shares,
                            // with the main item counted as one share: main item plus two chosen
                            // parts gives 3 shares of 0.3333 each for quantity 1, 0.6667 for 2.
                            // Because of the rounding to 4 places, the shares can sum to slightly
                            // less than the quantity.
                            r.Quantidade = Math.Round(respostasEscolhidas[0].Quantidade.Value / qtdPartes, 4);

                            // O preco eh o maior entre todos da parte
                            r.ValorUnitario = maisCaroPorPizza ? respostasPartes.Max(m => m.ValorUnitario) : r.ValorUnitario;

                            // The description gets the fraction as a prefix. With three shares,
                            // "Calabresa" becomes "1/3 Calabresa".
                            r.Descricao = $"1/{qtdPartes} " + r.Descricao;
                        }

                        // The main entry keeps no quantity or price, so the value of the item
                        // comes only from the shares. Its description becomes the custom type plus
                        // the size description.
                        respostasEscolhidas[0].Quantidade = 0;
                        respostasEscolhidas[0].ValorUnitario = 0;
                        respostasEscolhidas[0].Descricao = $"{itemDb.TipoProdutoPersonalizado} {itemDb.PRODUTOTAMANHO.DESCRICAO}";

                        respostasMeioMeio.AddRange(respostasPartes);
                    }
                }


                // Perguntas
                if (model.Perguntas != null)
                {
                    foreach (var perguntaVm in model.Perguntas)
                    {
                        var respostas = new List<WizardRespostaEscolhida>();



                        // Each posted question must exist and must belong to a non-deleted wizard
                        // of this product detail. Otherwise the whole add fails.
                        var pergunta = db.WIZARDPERGUNTAS.FirstOrDefault(p => p.CODIGO == perguntaVm.CodigoPergunta);

                        if (pergunta == null
                            || !itemDb.HasWizard()
                            || !itemDb.PRODUTODETALHEWIZARD.WIZARD.Any(w => !w.DATADELETE.HasValue && w.WIZARDPERGUNTAS != null && w.WIZARDPERGUNTAS.CODIGO == pergunta.CODIGO))
                            throw new Exception(WizardControllerRes.PerguntaNaoEncontrada);

                        // Chosen options without a positive code are dropped before validation. A
                        // null list stays null.
                        perguntaVm.OpcoesEscolhidas = perguntaVm.OpcoesEscolhidas?.Where(r => r.CodigoOpcao > 0).ToList();

                        var validacao = validarPergunta(perguntaVm.OpcoesEscolhidas, pergunta);
                        // All validation messages for the question are joined with HTML line
                        // breaks after the question description.
                        if (!validacao.Sucesso)
                            throw new Exception( $"{ pergunta.DESCRICAO }: { string.Join("<br />", validacao.Validacoes.Select(v => v.ErrorMessage)) }");

                        if (perguntaVm.OpcoesEscolhidas != null)
                        {
                            // Options with no quantity count as one. Options with a quantity of
                            // zero or less are skipped.
                            foreach (var opcaoVm in perguntaVm.OpcoesEscolhidas.Where(o => o.CodigoOpcao > 0 && (o.Quantidade ?? 1) > 0))
                            {
                                // The option must belong to this question and must not be deleted.
                                var opcao = pergunta.WIZARDOPCOES.FirstOrDefault(o => o.CODIGO == opcaoVm.CodigoOpcao && !o.DATADELETE.HasValue);

                                if (opcao == null)
                                    throw new Exception($"{ pergunta.DESCRICAO }: opção não encontrada.");

                                var respostaEscolhida = new WizardRespostaEscolhida
                                {
                                    CodigoOpcao = opcao.CODIGO,
                                    TipoResposta = pergunta.TipoResposta,
                                    CodigoProdutoDetalhe = opcao.CODIGOPRODUTODETALHE,
                                    Descricao = opcao.RespostaDescricao,
                                    ObservacaoCupom = opcao.OBSERVACAOCUPOM,

                                    // Se for "selecionar multiplos" ou "comeco,meio,final"
                                    // vou pegar a quantidade escolhida.
                                    // Se for "Apenas Observacao", default ficara 0                                    
                                };

                                // Only the Normal and MultiplosItens answer types carry a quantity
                                // and a price, with a missing quantity read as 1. Other answer
                                // types keep the defaults of WizardRespostaEscolhida.
                                if (pergunta.TipoResposta == WizardTiposRespostas.MultiplosItens || pergunta.TipoResposta == WizardTiposRespostas.Normal)
                                {
                                    respostaEscolhida.Quantidade = opcaoVm.Quantidade ?? 1;
                                    respostaEscolhida.ValorUnitario = opcao.PrecoVenda.Value;
                                }

                                respostas.Add(respostaEscolhida);
                            }
                        }

                        respostasEscolhidas.AddRange(respostas);
                    }
                }

                // The wizard service turns all the entries, and the part shares when there are
                // any, into order rows. The first row returned is used as the main order line.
                var itens = AppFacade.CriarServiceCreator().CriarWizardService().ObterItensParaInsercao(respostasEscolhidas, null, respostasMeioMeio);

                itemPizza = itens.FirstOrDefault();
                // The main line's code is one more than the highest code in the order, or 1 when
                // the order is empty. For example, codes 1, 2 and 5 give 6.
                itemPizza.CODIGO = pedido.ITENSPEDIDO != null && pedido.ITENSPEDIDO.Count > 0 ? pedido.ITENSPEDIDO.Max(i => i.CODIGO) + 1 : 1;

                // Partes de meio a meio
                itensPedidoAvulsos = new List<ITENSPEDIDO>();
                foreach (var itemWizard in itens.Skip(1))
                {
                    // A child's code is one more than the highest code among the item's current
                    // children. Items that go to the order as separate lines get an order code
                    // when they are added to the order below.
                    itemWizard.CODIGO = itemPizza.ITENSPEDIDOFILHOS != null && itemPizza.ITENSPEDIDOFILHOS.Count > 0 ? itemPizza.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1 : 1;
                    itemWizard.OpcaoWizardSelecionada = 1;     
                    // Rows that point to a parent become children of the main line. The others are
                    // kept to be added later as separate order lines.
                    if (itemWizard.ITEMPEDIDOPAI != null)
                    {
                        itemPizza.ITENSPEDIDOFILHOS.Add(itemWizard);
                    }
                    else
                    {
                        itensPedidoAvulsos.Add(itemWizard);
                    }
                }

                // The posted free-text notes are joined to any existing DETALHES with a comma and
                // a space.
                if (!string.IsNullOrWhiteSpace(model.ObservacoesAdicionais))
                {
                    if (string.IsNullOrWhiteSpace(itemPizza.DETALHES))
                    {
                        itemPizza.DETALHES = model.ObservacoesAdicionais;
                    }
                    else
                    {
                        itemPizza.DETALHES += ", " + model.ObservacoesAdicionais;
                    }
                }

                // Insert
                pedido.ITENSPEDIDO.Add(itemPizza);

                // Complementos
                if (model.SelectedWizardComplementos?.Select(c => c.Codigo > 0) != null)
                {
                    // Complements are looked up among the details of the recipe type that are for
                    // sale, with their product and two levels of recipe items loaded. Only the
                    // posted codes are used.
                    var itensVenda = db.PRODUTODETALHE.ListarTodosParaVendaPorTipo(default(PlataformaVendaProdutos), (int)ProdutoTipos.FichaTecnica)
                        .Include(c => c.PRODUTOS).Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS)).Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)));

                    var codigosPartePrincipal = model.SelectedWizardComplementos.Select(c => c.Codigo).ToArray();

                    foreach (var produtoDetalheDb in itensVenda.Where(o => codigosPartePrincipal.Contains(o.CODIGO)))
                    {
                        var itemAdicional = new ITENSPEDIDO
                        {
                            QUANTIDADE = multiplicador,
                            PRODUTODETALHE = produtoDetalheDb,
                            VALORUNITARIO = produtoDetalheDb.PRECOVENDA,
                            CODIGOITEMPEDIDOTIPO = (int)ITENSPEDIDOTIPO.ADICIONAL,
                            CODIGOCOLABORADOR = null,
                            ITEMPEDIDOPAI = itemPizza
                        };

                        // Each complement becomes a child of the main line, with the next child
                        // code, the detail's sale price and the additional item type.
                        itemAdicional.CODIGO = itemPizza.ITENSPEDIDOFILHOS != null && itemPizza.ITENSPEDIDOFILHOS.Count > 0 ? itemPizza.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1 : 1;
                        itemPizza.ITENSPEDIDOFILHOS.Add(itemAdicional);
                    }
                }

                // Observacoes Simplificadas
                if (model.SelectedWizardObservacoes?.Where(c => c.Chave > 0).ToList() is List<ItemExibicaoInt32> selectedObservacoes)
                {
                    // Only notes of the main product's category can be matched. A posted key that
                    // has no match is ignored.
                    var observacoesDb = db.OBSERVACOES.ListarPorEtiquetas(itemDb.PRODUTOS.CODIGOETIQUETA).ToList();

                    var observacoes = new List<OBSERVACOES>();
                    for (int i = 0; i < selectedObservacoes.Count(); i++)
                    {
                        for (int s = 0; s < observacoesDb.Count(); s++)
                        {
                            if (observacoesDb[s].CODIGO == selectedObservacoes[i].Chave)
                            {
                                observacoes.Add(observacoesDb[s]);
                            }
                        }
                    }

                    // The matched descriptions are joined with commas and appended directly to
                    // DETALHES.
                    itemPizza.DETALHES += string.Join(", ", observacoes.Select(e => e.DESCRICAO));
                }

                // Itens avulsos de meio a meio
                foreach (var itemAvulso in itensPedidoAvulsos)
                {
                    // Each separate line takes the next order code. Because the main line is
                    // already in the order, Max always has a value, and each added line raises it
                    // for the next one.
                    itemAvulso.CODIGO = pedido.ITENSPEDIDO.Max(i => i.CODIGO) + 1;
                    pedido.ITENSPEDIDO.Add(itemAvulso);
                }

                return Json(new { message = "Adicionado!" });
            }
            catch (Exception ex)
            {
                // The message is formatted into the add-error resource text. The redirect passes
                // the size of the loaded detail, or null if the failure happened before it was
                // loaded.
                Danger(string.Format(WizardControllerRes.ErroAddPedido, ex.Message));
                return RedirectToAction("Add", new { id = model.CodigoProduto, codigoTamanho = itemDb?.CODIGOPRODUTOTAMANHO });
            }
        }


        /// <summary>
        /// Checks the chosen options of one question against its limits on answers and items, and
        /// then checks each option's own limit. All messages are collected, and Sucesso is true
        /// only when there are none.
        /// </summary>
        private ResultadoOperacao validarPergunta(List<WizardOpcaoEscolhidaViewModel> OpcoesEscolhidas, WIZARDPERGUNTAS perguntaDb)
        {
            var result = new ResultadoOperacao();

            try
            {
                var qtdQuantidadeTexto = "opção";
                if (perguntaDb.QTDRESPOSTASMIN > 1)
                    qtdQuantidadeTexto = "opções";

                var qtdQuantidadeMaxTexto = "opção";
                if (perguntaDb.QTDRESPOSTASMAX > 1)
                    qtdQuantidadeMaxTexto = "opções";

                // The number of answers counts options whose quantity is missing or positive. The
                // number of items adds up the quantities, with a missing value counting as 1. For
                // example, quantities null and 2 give 2 answers and 3 items.
                var qtdOpcoesEscolhida = OpcoesEscolhidas != null ? OpcoesEscolhidas.Count(r => r.Quantidade == null || r.Quantidade > 0) : 0;
                var qtdOpcoesItensEscolhida = OpcoesEscolhidas != null ? OpcoesEscolhidas.Sum(r => r.Quantidade.ToInt32OrNull() ?? 1) : 0;


                //- Quantidade de opções escolhidas
                if (perguntaDb.QTDRESPOSTASMIN > 0)
                {
                    if (qtdOpcoesEscolhida == 0)
                    {
                        result.Validacoes.Add(new ValidationResult(WizardControllerRes.MinOpcao));
                    }
                    else if(qtdOpcoesEscolhida < perguntaDb.QTDRESPOSTASMIN)
                    {
                        result.Validacoes.Add(new ValidationResult($"Selecione no mínimo {perguntaDb.QTDRESPOSTASMIN:#} {qtdQuantidadeTexto}."));
                    }
                }

                // A maximum of exactly one has its own message. Higher maximums use the formatted
                // message with the limit and the singular or plural word.
                if(perguntaDb.QTDRESPOSTASMAX > 0)
                {
                    if (qtdOpcoesEscolhida > 1 && perguntaDb.QTDRESPOSTASMAX == 1)
                    {
                        result.Validacoes.Add(new ValidationResult(WizardControllerRes.ApenasUmaOpc));
                    }
                    else if (qtdOpcoesEscolhida > perguntaDb.QTDRESPOSTASMAX)
                    {
                        result.Validacoes.Add(new ValidationResult($"Selecione no máximo {perguntaDb.QTDRESPOSTASMAX:#} {qtdQuantidadeMaxTexto}."));
                    }
                }


                //- Quantidade de Itens
                // - Minimo
                if (perguntaDb.QTDITENSMIN > 0)
                {
                    if(qtdOpcoesItensEscolhida == 0)
                    {
                        result.Validacoes.Add(new ValidationResult(WizardControllerRes.MinItem));
                    }
                    else if(qtdOpcoesItensEscolhida < perguntaDb.QTDITENSMIN)
                    {
                        result.Validacoes.Add(new ValidationResult($"Escolha no mínimo {perguntaDb.QTDITENSMIN:#} itens."));
                    }
                }

                // - Maximo
                if (perguntaDb.QTDITENSMAX > 0)
                {
                    // As with answers, a maximum of one item has its own message, and other
                    // maximums show the limit.
                    if(qtdOpcoesItensEscolhida > 1 && perguntaDb.QTDITENSMAX == 1)
                    {
                        result.Validacoes.Add(new ValidationResult(WizardControllerRes.ApenasUmItem));
                    }
                    else if(qtdOpcoesItensEscolhida > perguntaDb.QTDITENSMAX)
                    {
                        result.Validacoes.Add(new ValidationResult($"Escolha no máximo {perguntaDb.QTDITENSMAX:#} itens."));
                    }
                }


                //- Quantidade de itens por produto no wizard
                if (OpcoesEscolhidas != null)
                {
                    // Only chosen options that match one of the question's stored options are
                    // checked against that option's limit, using the first match for each code.
                    foreach (var opcaoDb in perguntaDb.WIZARDOPCOES)
                    {
                        var opcaoEscolhida = OpcoesEscolhidas.FirstOrDefault(r => r.CodigoOpcao == opcaoDb.CODIGO);

                        if (opcaoEscolhida != null)
                        {
                            var validacaoOpcao = validarOpcao(opcaoEscolhida, opcaoDb);
                            if (!validacaoOpcao.Sucesso)
                            {
                                result.Validacoes.AddRange(validacaoOpcao.Validacoes);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during validation becomes one generic message, so the question
                // fails instead of the exception going to the caller.
                result.Validacoes.Add(new ValidationResult(WizardControllerRes.ValidarPerg));
            }

            result.Sucesso = result.Validacoes.Count == 0;
            return result;
        }

        /// <summary>
        /// Checks one chosen option against its QTDMAX. A missing quantity never fails these
        /// comparisons.
        /// </summary>
        private ResultadoOperacao validarOpcao(WizardOpcaoEscolhidaViewModel opcaoEscolhida, WIZARDOPCOES opcaoDb)
        {
            const int qtdAux = 1;
            var result = new ResultadoOperacao();

            try
            {
                string descricao = opcaoDb.PRODUTODETALHE?.NomeExtendido ?? opcaoDb.OBSERVACAO;


                if(opcaoDb.QTDMAX > 0)
                {
                    // With QTDMAX 1 and quantity 2, both this message and the one below are added.
                    if (opcaoEscolhida.Quantidade > qtdAux && opcaoDb.QTDMAX == 1)
                    {
                        result.Validacoes.Add(new ValidationResult($"{descricao}: Escolha apenas um item."));
                    }

                    if (opcaoEscolhida.Quantidade > opcaoDb.QTDMAX)
                    {
                        result.Validacoes.Add(new ValidationResult($"{descricao}: Escolha no máximo {opcaoDb.QTDMAX} itens."));
                    }
                }
            }
            catch (Exception)
            {
                result.Validacoes.Add(new ValidationResult(WizardControllerRes.ValidarPergunta));
            }

            result.Sucesso = result.Validacoes.Count == 0;
            return result;
        }
    }
}
