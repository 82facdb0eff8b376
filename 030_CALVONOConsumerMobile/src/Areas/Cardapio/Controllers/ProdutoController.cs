/*
 * Handles the digital menu screens and builds order items in the customer's session order. Index,
 * Busca and Categoria list menu categories and products, and ObterProdutos is the shared query
 * behind the product lists. The GET Add builds the product-detail form. The POST Add turns the
 * submitted form into an ITENSPEDIDO tree and appends it to pedidoSession.ITENSPEDIDO. The two
 * partial-view actions return complements and notes for a combo option or for a half-and-half
 * part. Display flags are read from ConfiguracaoService into ViewBag on each request, and db is
 * the context shared by all actions and released in Dispose.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.Services.Config;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using CALVONO.Consumer.Mobile.Controllers;
using CALVONO.Consumer.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using CALVONO.Consumer.Mobile.App_Code;
using Consumer.Resources.Mobile.Cardapio.Controllers;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers
{
    /// <summary>
    /// Every action runs through ValidarPedidoActionFilter and needs the Cliente or ReadOnly role.
    /// The POST Add adds its own Authorize, so both must pass, which in effect limits that action
    /// to Cliente.
    /// </summary>
    [ValidarPedidoActionFilter]
    [Authorize(Roles = "Cliente,ReadOnly")]
    public class ProdutoController : BaseController
    {
        // GET: Cardapio/Produto
        public ActionResult Index(string categoria = null)
        {
            var produtos = new List<ProdutoPartialViewModel>();

            // A null category sends the user to the category list, so the empty list created above
            // is only a placeholder and is never rendered.
            if (categoria != null)
            {
                // These three ViewBag values control whether list rows show an image and a
                // description, and which default image to use. Busca sets the same three values
                // because it renders the same Index view.
                var configuracaoService = new ConfiguracaoService(null, this.db);
                ViewBag.ExibirImagemLista = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirImagemLista).Model;
                ViewBag.ExibirDescricaoLista = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirDescricaoLista).Model;
                ViewBag.ImagemPadrao = configuracaoService.RetornarConfiguracao<string>(ParametrosEnum.ImagemPadrao).Model;

                // The category is matched by its description text among non-deleted labels, and
                // its CODIGO then drives the category branch of ObterProdutos.
                var etiqueta = this.db.ETIQUETAS.FirstOrDefault(e => e.DESCRICAO == categoria && !e.DATADELETE.HasValue);
                produtos = this.ObterProdutos(etiqueta.CODIGO);
                ViewBag.Title = categoria;
            }
            else
            {
                return RedirectToAction("Categoria");
            }


            return View(produtos);
        }

        public ActionResult Busca(string q)
        {
            // Trimming before the search keeps surrounding spaces out of both the query and the
            // page title.
            q = q.Trim();
            var configuracaoService = new ConfiguracaoService(null, this.db);
            ViewBag.ExibirImagemLista = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirImagemLista).Model;
            ViewBag.ExibirDescricaoLista = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirDescricaoLista).Model;
            ViewBag.ImagemPadrao = configuracaoService.RetornarConfiguracao<string>(ParametrosEnum.ImagemPadrao).Model;

            // Passing category 0 selects the search branch of ObterProdutos, which filters by name
            // or code instead of by label.
            var produtos = this.ObterProdutos(0, q);
            // The title is the search text wrapped in double quotes. For example, q = " pizza "
            // becomes "pizza" with quotes around it.
            ViewBag.Title = $"\"{q}\"";

            return View("Index", produtos.ToList());
        }

        // GET: Cardapio/Produto/Categoria
        public ActionResult Categoria()
        {
            // Only the description strings are sent to the view. Index later resolves each
            // description back to a label when a category is chosen.
            var categorias = db.ETIQUETAS
                .ListarCardapioComProdutos("P")
                .Select(p => p.DESCRICAO);

            return View(categorias);
        }

        // GET: Cardapio/Produto/Add/5
        public ActionResult Add(int? id)
        {
            // Without a product code the request is rejected with 400 before any configuration or
            // database work is done.
            if (!id.HasValue)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }

            // The hub service supplies the complements attached to a detail, and the info service
            // supplies the notes for categories.
            var factory = AppFacade.CriarServiceFactory();
            var produtoHubService = factory.CriarProdutoHubService();
            var produtoInfoService = factory.CriarProdutoInfoService();
            var configuracaoService = new ConfiguracaoService(null, this.db);
            ViewBag.ExibirImagemDetalhe = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirImagemDetalhe).Model;
            ViewBag.ExibirDescricaoDetalhe = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.ExibirDescricaoDetalhe).Model;
            ViewBag.ImagemPadrao = configuracaoService.RetornarConfiguracao<string>(ParametrosEnum.ImagemPadrao).Model;
            ViewBag.HabilitarPedidos = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.HabilitarPedidos).Model;
            ViewBag.PermiteEstoqueNegativoProdutos = configuracaoService.RetornarConfiguracao<bool>(ParametrosEnum.PermiteEstoqueNegativoProdutos).Model;

            // The candidate details of the product must be not deleted, not paused, have a size
            // that is not deleted, and be flagged for the digital menu. The same query is reused
            // below to list the sizes.
            var pdQuery = this.db.PRODUTODETALHE.Where(pd => pd.CODIGOPRODUTO == id && !pd.DATADELETE.HasValue && !pd.DATAPAUSADO.HasValue && !pd.PRODUTOTAMANHO.DATADELETE.HasValue && pd.CARDAPIODIGITAL);
            // The most expensive eligible detail represents the product on the form. For example,
            // sizes priced 30, 45 and 60 give the 60 detail. If nothing qualifies, the action
            // returns 404.
            var pdIndisponivel = pdQuery.OrderByDescending(pd => pd.PRECOVENDA).FirstOrDefault();

            if (pdIndisponivel == null)
            {
                return HttpNotFound();
            }

            var model = new ItemPedidoTamanhoViewModels()
            {
                CodigoTipoProduto = pdIndisponivel.PRODUTOS.CODIGOPRODUTOTIPO.GetValueOrDefault(),
                NomeProdutoPersonalizado = pdIndisponivel.PRODUTOS.TipoProdutoPersonalizado,
                CodigoEtiqueta = pdIndisponivel.PRODUTOS.CODIGOETIQUETA,
                CodigoProduto = pdIndisponivel.CODIGOPRODUTO,
                CodigoProdutoDetalhe = pdIndisponivel.CODIGO,
                PrecoVenda = pdIndisponivel.PRECOVENDA,
                PorKgOuLt = pdIndisponivel.PRODUTOS.PorKgOuLt,
                NomeCategoria = pdIndisponivel.PRODUTOS.ETIQUETAS.DESCRICAO,
                NomeProduto = pdIndisponivel.PRODUTOS.NOME,
                UnidadeComercializacao = pdIndisponivel.PRODUTOS.UNIDADECOMERCIALIZACAO1.SIGLA,
                DescricaoProduto = pdIndisponivel.PRODUTOS.DESCRICAO,
                Indisponivel = pdIndisponivel.PRODUTOS.Indisponivel
            };

            // For combos, each non-deleted combo item is listed with every option whose detail is
            // neither deleted nor paused. The price and quantity shown for an option come from the
            // combo setup, not from the option's own sale price.
            if (pdIndisponivel.PRODUTOS.CODIGOPRODUTOTIPO.GetValueOrDefault() == (int)ProdutoTipos.Combo)
            {
                model.ComboItens = pdIndisponivel.COMBOITEM
                    .Where(ci => !ci.DATADELETE.HasValue && !ci.PRODUTODETALHE.DATADELETE.HasValue)
                    .Select(ci => new ComboItemViewModel()
                    {
                        Codigo = ci.CODIGO,
                        Nome = ci.NOME,
                        Obrigatorio = ci.OBRIGATORIO,
                        TodasOpcoes = ci.COMBOITEMOPCAO
                            .Where(cio => !cio.DATADELETE.HasValue && !cio.PRODUTODETALHE.DATADELETE.HasValue && !cio.PRODUTODETALHE.DATAPAUSADO.HasValue)
                            .Select(op => new ComboItemOpcaoSelecionada()
                            {
                                Produto = new ProdutoViewModel()
                                {
                                    Codigo = op.CODIGOPRODUTODETALHE,
                                    Descricao = op.PRODUTODETALHE.NomeExtendido,
                                    Qtd = op.QUANTIDADE,
                                    Valor = op.PRECONOCOMBO,
                                }
                            })
                            .ToList()
                    })
                    .ToList();

                // Each combo item starts with an empty selected option holding an empty product
                // rather than null, and the POST later reads OpcaoSelecionada.Produto.Codigo from
                // it.
                foreach (var comboitem in model.ComboItens)
                {
                    comboitem.OpcaoSelecionada = new ComboItemOpcaoSelecionada();
                    comboitem.OpcaoSelecionada.Produto = new ProdutoViewModel();
                }
            }

            // For sized products, every eligible size is listed from the highest price down.
            // HasWizard is true only when the detail has a wizard link with at least one question
            // that is not deleted and whose link and question group are not deleted.
            if (pdIndisponivel.PRODUTOS.CODIGOPRODUTOTIPO.GetValueOrDefault() == (int)ProdutoTipos.ProdutoTamanho)
            {
                model.TodosTamanhos = pdQuery.OrderByDescending(pd => pd.PRECOVENDA)
                    .Select(c => new ProdutoTamanhoViewModel()
                    {
                        Codigo = c.CODIGO,
                        Descricao = c.PRODUTOTAMANHO.DESCRICAO,
                        Valor = c.PRECOVENDA,
                        CodigoTamanho = c.PRODUTOTAMANHO.CODIGO,
                        Sigla = c.PRODUTOTAMANHO.SIGLA,
                        QtdMaximaPartes = c.PRODUTOTAMANHO.QTDMAXIMAPARTES,
                        HasWizard = c.PRODUTODETALHEWIZARD != null && c.PRODUTODETALHEWIZARD.WIZARD.Any(w => !w.PRODUTODETALHEWIZARD.DATADELETE.HasValue && !w.DATADELETE.HasValue && !w.WIZARDPERGUNTAS.DATADELETE.HasValue)
                    })
                    .ToList();

                // The candidate other halves come from the same personalized product of this size,
                // for digital-menu sale. Each candidate keeps its category so that its notes can
                // be looked up below.
                model.TodasPartes = this.db.PRODUTODETALHE.ListarProdutosDetalhePossiveisMeioMeioParaVenda(pdIndisponivel.PRODUTOTAMANHO.CODIGOPRODUTOPERSONALIZADO, pdIndisponivel.CODIGOPRODUTO, PlataformaVendaProdutos.CardapioDigital)
                    .Select(c => new ProdutoTamanhoViewModel()
                    {
                        Codigo = c.CODIGO,
                        CodigoCategoria = c.PRODUTOS.CODIGOETIQUETA,
                        Descricao = c.PRODUTOS.NOME,
                        Valor = c.PRECOVENDA,
                        CodigoTamanho = c.PRODUTOTAMANHO.CODIGO,
                        Sigla = c.PRODUTOTAMANHO.SIGLA
                    })
                    .ToList();

                // CobrarPeloMaiorValor mirrors the PIZZAVALORMAIOR flag of the first CONFIG row,
                // and the POST reads the same flag when it prices the halves.
                model.CobrarPeloMaiorValor = this.db.CONFIG.FirstOrDefault().PIZZAVALORMAIOR == "S";

                // The notes offered are the union of the categories of every possible half plus
                // the product's own category. Distinct avoids asking for the same category twice.
                var etiquetas = model.TodasPartes.Select(p => p.CodigoCategoria).ToList();

                etiquetas.Add(pdIndisponivel.PRODUTOS.CODIGOETIQUETA);

                var observacoesResposta = produtoInfoService.ListarObservacaoCategorias(etiquetas.Distinct().ToArray());
                observacoesResposta.ThrowWhenFalse();
                model.TodasObservacoes = observacoesResposta.Model.ToList();
            }
            else
            {
                // For any other product type, only the notes of the product's own category are
                // offered.
                var observacoesResposta = produtoInfoService.ListarObservacao(pdIndisponivel.PRODUTOS.CODIGOETIQUETA);
                observacoesResposta.ThrowWhenFalse();
                model.TodasObservacoes = observacoesResposta.Model.ToList();
            }

            // The complements offered are those attached to the chosen representative detail. Each
            // is mapped to a code, a name and a price for the view.
            var produtoComplementoAtribuidos = produtoHubService.RetornaProdutosDetalheComplementoAtribuidosEmProduto(pdIndisponivel.CODIGO);
            produtoComplementoAtribuidos.ThrowWhenFalse();

            var todosComplementos = produtoComplementoAtribuidos.Model
                 .Select(c => new ProdutoViewModel
                 {
                     Codigo = c.CodigoProdutoDetalhe,
                     Descricao = c.NomeProduto,
                     Valor = c.Valor
                 })
                 .ToList();

            model.TodosComplementos = todosComplementos;

            return PartialView(model);
        }

        [Authorize(Roles = "Cliente"), HttpPost]
        public ActionResult Add(ItemPedidoTamanhoViewModels model)
        {
            // This is both the default order quantity and the base unit used for complement
            // scaling.
            const int quantidadeItensSelecionados = 1;

            var factory = AppFacade.CriarServiceFactory();

            var produtoInfoService = factory.CriarProdutoInfoService();

            // The new item is created from the ITENSPEDIDO set but is only attached to the session
            // order at the end. This method never calls SaveChanges.
            var pedido = db.ITENSPEDIDO.Create();
            // Item codes are unique only inside the session order: the highest existing code plus
            // one, or 1 for an empty order. For example, codes 1, 2 and 5 give 6.
            pedido.CODIGO = this.pedidoSession.ITENSPEDIDO != null && this.pedidoSession.ITENSPEDIDO.Count > 0
                ? this.pedidoSession.ITENSPEDIDO.Max(i => i.CODIGO) + 1
                : 1;
            pedido.CODIGOPEDIDO = this.pedidoSession.CODIGO;

            if (!model.Quantidade.HasValue)
            {
                model.Quantidade = quantidadeItensSelecionados;
            }

            // A missing quantity has already become 1, so this check rejects only a zero or a
            // negative amount sent by the client.
            if (model.Quantidade <= 0)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }

            // A negative complement amount is rejected. Zero still passes and gives a complement
            // with quantity 0.
            if (model.SelectedComplementos != null && model.SelectedComplementos.Any(c => c != null && c.Qtd < 0))
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }

            var codigoProdutoDetalheSelecionado = model.CodigoProdutoDetalhe;

            // The form posts the size list back, and the first entry with a positive code is taken
            // as the chosen size. If there is none, the detail code from the form itself is kept.
            if (model.TodosTamanhos != null)
            {
                var tamanhoSelecionado = model.TodosTamanhos.Select(t => t.Codigo).FirstOrDefault(c => c > 0);

                if (tamanhoSelecionado > 0)
                {
                    //o codigoProdutoDetalheSelecionado é preenchido pelo html (droplist de tamanhos)
                    //o tamanho selecionado deve sempre conter um id no frontend, caso contrario é desconsiderado e o codigoProdutoDetalheSelecionado escolhido é o definido no botão
                    codigoProdutoDetalheSelecionado = tamanhoSelecionado;
                }
            }

            // The chosen detail is loaded with its size and personalized product, its unit, and
            // two levels of recipe items together with their products and sizes. Code that runs
            // later reads through these navigations, including the pricing and the type checks
            // below.
            var produtoDetalheSelecionado = db.PRODUTODETALHE
                .Include(p => p.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                .Include(p => p.PRODUTOS.PRODUTODETALHE)
                .Include(pd => pd.PRODUTOS.UNIDADECOMERCIALIZACAO1)
                .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO))
                .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)))
                .SingleOrDefault(p => p.CODIGO == codigoProdutoDetalheSelecionado);

            // The item starts priced at the detail's sale price. The combo and half-and-half
            // branches then set the parent's unit price to 0 and move the price onto the children.
            pedido.CODIGOPRODUTODETALHE = produtoDetalheSelecionado.CODIGO;
            pedido.QUANTIDADE = model.Quantidade;
            pedido.VALORUNITARIO = produtoDetalheSelecionado.PRECOVENDA;
            pedido.PRECOCUSTO = produtoDetalheSelecionado.PRECOCUSTO.GetValueOrDefault();
            pedido.PRODUTODETALHE = produtoDetalheSelecionado;

            var forBuscaObservacoes = new List<int>();

            // Notes are always searched in the selected product's category. The half-and-half
            // branch adds the second part's category to this list.
            forBuscaObservacoes.Add(produtoDetalheSelecionado.PRODUTOS.CODIGOETIQUETA);

            #region Personalizado combo
            if (pedido.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int?)ProdutoTipos.Combo)
            {
                // A combo parent carries no price of its own, and its total comes from the option
                // children built in this loop.
                pedido.VALORUNITARIO = 0;

                // The loop runs over the combo items stored in the database, not over the posted
                // list. Each stored item must have a matching entry in model.ComboItens with a
                // selected option.
                foreach (var comboItem in produtoDetalheSelecionado.COMBOITEM.Where(ci => !ci.DATADELETE.HasValue))
                {
                    //buscar comboitemopcao que representa a opção selecionada
                    var codigoOpcaoSelecionada = model.ComboItens.FirstOrDefault(ci => ci.Codigo == comboItem.CODIGO).OpcaoSelecionada.Produto.Codigo;
                    // The chosen option must be a non-deleted option of this combo item. Any other
                    // code makes the whole add fail with the ErroCombo message.
                    var comboItemOpcao = comboItem.COMBOITEMOPCAO.FirstOrDefault(op => op.CODIGOPRODUTODETALHE == codigoOpcaoSelecionada && !op.DATADELETE.HasValue);

                    if (comboItemOpcao == null)
                    {
                        throw new Exception(ProdutoControllerRes.ErroCombo);
                    }

                    // The option's detail is loaded with the same recipe depth as the main
                    // product, and only if it is not deleted.
                    var produtoSelecionadoDetalhe = this.db.PRODUTODETALHE
                        .Include(p => p.PRODUTOS)
                        .Include(p => p.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO))
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)))
                        .SingleOrDefault(pd => pd.CODIGO == comboItemOpcao.CODIGOPRODUTODETALHE && !pd.DATADELETE.HasValue);

                    // The child quantity is the combo quantity times the option quantity, and its
                    // unit price spreads the option's combo price over that option quantity. For
                    // example, 2 combos, an option of 3 units at 9 in the combo gives quantity 6
                    // at 3 each, a total of 18.
                    var comboitemopcaodoproduto = new ITENSPEDIDO
                    {
                        CODIGO = pedido.ITENSPEDIDOFILHOS != null && pedido.ITENSPEDIDOFILHOS.Count > 0
                            ? (pedido.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1)
                            : 1,
                        PRODUTODETALHE = produtoSelecionadoDetalhe,
                        CODIGOPRODUTODETALHE = produtoSelecionadoDetalhe.CODIGO,
                        ITEMPEDIDOPAI = pedido,
                        QUANTIDADE = pedido.QUANTIDADE*comboItemOpcao.QUANTIDADE,
                        VALORUNITARIO = comboItemOpcao.PRECONOCOMBO / comboItemOpcao.QUANTIDADE
                    };

                    // The child codes start at 1 under each parent, so they are unique only among
                    // siblings.
                    pedido.ITENSPEDIDOFILHOS.Add(comboitemopcaodoproduto);

                    //COMPLEMENTOS DOS ITENS DO COMBO
                    var comboItemSelecionado = model.ComboItens.FirstOrDefault(ci => ci.Codigo == comboItem.CODIGO);
                    // The complements and notes of a combo option come from that option's own
                    // selection, separate from the complements and notes of the whole item.
                    var complementosDoItemDoCombo = comboItemSelecionado.OpcaoSelecionada.SelectedComplementos;
                    var observacoesDoItemDoCombo = comboItemSelecionado.OpcaoSelecionada.SelectedObservacoes;

                    if (complementosDoItemDoCombo != null && complementosDoItemDoCombo.Any())
                    {
                        // The selected codes are matched against PRODUTODETALHE directly. Codes
                        // that do not exist are dropped silently.
                        var selectedComplementosDetalhe2 = db.PRODUTODETALHE
                            .Where(c => complementosDoItemDoCombo.Contains(c.CODIGO))
                            .Include(p => p.PRODUTOS)
                            .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                            .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)));

                        foreach (var complemento in selectedComplementosDetalhe2)
                        {
                            var quantidadeComplemento = 1m;
                            // Complements follow the option's quantity unless the option is sold
                            // by weight or volume or its quantity is below 1, in which case they
                            // stay at 1. For example, quantity 6 gives 6, while 0.5 or a per-kg
                            // option gives 1.
                            var quantidadeBase = !comboitemopcaodoproduto.PRODUTODETALHE.PRODUTOS.PorKgOuLt && !(comboitemopcaodoproduto.QUANTIDADE < quantidadeItensSelecionados)
                                ? comboitemopcaodoproduto.QUANTIDADE
                                : quantidadeItensSelecionados;

                            var itemComplemento = new ITENSPEDIDO()
                            {
                                QUANTIDADE = quantidadeComplemento * quantidadeBase,
                                PRODUTODETALHE = complemento,
                                VALORUNITARIO = complemento.PRECOVENDA,
                                CODIGOITEMPEDIDOTIPO = (int)PedidoItemTipos.Complemento,
                                CODIGOCOLABORADOR = null,
                                ITEMPEDIDOPAI = comboitemopcaodoproduto,
                            };

                            // The complement code is the next number among the option's own
                            // children.
                            itemComplemento.CODIGO = comboitemopcaodoproduto.ITENSPEDIDOFILHOS != null && comboitemopcaodoproduto.ITENSPEDIDOFILHOS.Count > 0 ? (comboitemopcaodoproduto.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1) : 1;

                            comboitemopcaodoproduto.ITENSPEDIDOFILHOS.Add(itemComplemento);
                        }
                    }

                    if (observacoesDoItemDoCombo != null && observacoesDoItemDoCombo.Any())
                    {
                        // The option's notes are the descriptions of the chosen note codes, joined
                        // with ", ". The free text is appended after a separator only when both
                        // parts are non-empty.
                        comboitemopcaodoproduto.DETALHES = string.Empty;

                        // Combo notes are looked up by the selected option's own category, the
                        // same one they are offered from.
                        comboItemSelecionado.OpcaoSelecionada.TodasObservacoes = db.OBSERVACOES.ListarPorEtiquetas(produtoSelecionadoDetalhe.PRODUTOS.CODIGOETIQUETA).ToList();

                        comboitemopcaodoproduto.DETALHES = string.Join(", ", comboItemSelecionado.OpcaoSelecionada.TodasObservacoes
                            .Where(o => observacoesDoItemDoCombo.Contains(o.CODIGO))
                            .Select(o => o.DESCRICAO));
                            
                        if ((!string.IsNullOrEmpty(comboitemopcaodoproduto.DETALHES)) &&
                            (!string.IsNullOrEmpty(comboItemSelecionado.OpcaoSelecionada.ObservacoesAdicionais)))
                            comboitemopcaodoproduto.DETALHES += ", ";

                        comboitemopcaodoproduto.DETALHES += comboItemSelecionado.OpcaoSelecionada.ObservacoesAdicionais;
                    }
                }
                
            }
            #endregion
            #region Personalizado pizza
            else if (pedido.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int?)ProdutoTipos.ProdutoTamanho && model.TodasPartes != null && model.TodasPartes.Count > 0 && model.TodasPartes[0].Codigo > 0)
            {
                // Half-and-half needs a size that allows at least two parts. A smaller limit stops
                // the request with an out-of-range exception.
                if (produtoDetalheSelecionado.PRODUTOTAMANHO.QTDMAXIMAPARTES < 2)
                {
                    throw new ArgumentOutOfRangeException(string.Format(ProdutoControllerRes.QtdePartesMax, 2, produtoDetalheSelecionado.PRODUTOTAMANHO.QTDMAXIMAPARTES));
                }

                // Only two parts are built here, the selected product and one other part, so each
                // child gets half the ordered quantity, 0.5 for one item, after rounding to two
                // decimals.
                var totalPartes = 2;

                //ITEM PRINCIPAL MEIO A MEIO
                pedido.QUANTIDADE = default(decimal);
                // The first child repeats the selected product as the main half. With no prior
                // children its code is 1, and the other half gets 2.
                var itemPrincipal = new ITENSPEDIDO()
                {
                    CODIGO = pedido.ITENSPEDIDOFILHOS != null && pedido.ITENSPEDIDOFILHOS.Count > 0
                        ? (pedido.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1)
                        : 1,
                    QUANTIDADE = CALVONO.Common.Helper.ToDecimalRound(model.Quantidade.Value / totalPartes, 2),
                    VALORUNITARIO = default(decimal),
                    CODIGOPRODUTODETALHE = pedido.CODIGOPRODUTODETALHE,
                    PRODUTODETALHE = pedido.PRODUTODETALHE,
                    ITEMPEDIDOPAI = pedido
                };
                pedido.ITENSPEDIDOFILHOS.Add(itemPrincipal);

                //PARTE PRINCIPAL
                var itemParteInicial = new ITENSPEDIDO()
                {
                    CODIGO = pedido.ITENSPEDIDOFILHOS != null && pedido.ITENSPEDIDOFILHOS.Count > 0
                        ? (pedido.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1)
                        : 1,
                };

                // Only the first entry of TodasPartes is used as the second half, and the branch
                // is entered only when that entry has a positive code.
                var codigoProdutoDetalheSelecionadoParte = model.TodasPartes[0].Codigo;
                var produtoDetalheSelecionadoParte = db.PRODUTODETALHE
                        .Include(p => p.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                        .Include(p => p.PRODUTOS.PRODUTODETALHE)
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                        .FirstOrDefault(pd => pd.CODIGO == codigoProdutoDetalheSelecionadoParte);

                itemParteInicial.CODIGOPRODUTODETALHE = produtoDetalheSelecionadoParte.CODIGO;
                itemParteInicial.PRODUTODETALHE = produtoDetalheSelecionadoParte;
                itemParteInicial.ITEMPEDIDOPAI = pedido;
                // Both halves get the same rounded share. For example, quantity 3 gives 1.5 each.
                itemParteInicial.QUANTIDADE = CALVONO.Common.Helper.ToDecimalRound(model.Quantidade.Value / totalPartes, 2);
                pedido.ITENSPEDIDOFILHOS.Add(itemParteInicial);

                //busca de observações da parte principal para todos os complementos selecionados
                forBuscaObservacoes.Add(produtoDetalheSelecionadoParte.PRODUTOS.CODIGOETIQUETA);

                // SelectedComplementosParte[0] holds the complements of the main half and [1]
                // those of the other half. Each complement goes under its own half with quantity 1
                // at its sale price, whatever the ordered quantity.
                if (model.SelectedComplementosParte != null)
                {
                    // The complement catalogue comes from the for-sale complement listing, so a
                    // posted code outside that listing is ignored.
                    var complementos = db.PRODUTODETALHE
                        .ListarTodosParaVendaPorTipo(0, (int)ProdutoTipos.Complemento)
                        .Include(p => p.PRODUTOS)
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                        .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)));

                    var codigosPartePrincipal = model.SelectedComplementosParte[0].Select(c => c.Codigo).ToArray();

                    foreach (var bb in complementos.Where(o => codigosPartePrincipal.Contains(o.CODIGO)))
                    {
                        itemPrincipal.ITENSPEDIDOFILHOS.Add(new ITENSPEDIDO()
                        {
                            QUANTIDADE = 1,
                            PRODUTODETALHE = bb,
                            VALORUNITARIO = bb.PRECOVENDA,
                            CODIGOITEMPEDIDOTIPO = (int)PedidoItemTipos.Complemento,
                            CODIGOCOLABORADOR = null,
                            CODIGO = itemPrincipal.ITENSPEDIDOFILHOS != null && itemPrincipal.ITENSPEDIDOFILHOS.Count > 0
                                ? (itemPrincipal.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1)
                                : 1,
                            ITEMPEDIDOPAI = itemPrincipal,
                        });
                    }

                    var codigosParte = model.SelectedComplementosParte[1].Select(c => c.Codigo).ToArray();

                    foreach (var cc in complementos.Where(o => codigosParte.Contains(o.CODIGO)))
                    {
                        itemParteInicial.ITENSPEDIDOFILHOS.Add(new ITENSPEDIDO()
                        {
                            QUANTIDADE = 1,
                            PRODUTODETALHE = cc,
                            VALORUNITARIO = cc.PRECOVENDA,
                            CODIGOITEMPEDIDOTIPO = (int)PedidoItemTipos.Complemento,
                            CODIGOCOLABORADOR = null,
                            CODIGO = itemParteInicial.ITENSPEDIDOFILHOS != null && itemParteInicial.ITENSPEDIDOFILHOS.Count > 0
                                ? (itemParteInicial.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1)
                                : 1,
                            ITEMPEDIDOPAI = itemParteInicial,
                        });
                    }
                }

                // Notes for the halves are looked up across the categories of both halves, and
                // each half keeps only the descriptions whose Chave was chosen for it.
                if (model.SelectedObservacoesParte != null)
                {
                    var observacoesResposta = produtoInfoService.ListarObservacaoCategorias(forBuscaObservacoes.Distinct().ToArray());
                    observacoesResposta.ThrowWhenFalse();

                    model.TodasObservacoes = observacoesResposta.Model.ToList();
                    itemPrincipal.DETALHES = string.Empty;

                    // The first list is used only when it has at least one positive code.
                    // Otherwise the main half keeps an empty text.
                    if (model.SelectedObservacoesParte[0] != null)
                        if (model.SelectedObservacoesParte[0].Any(o => o > 0))
                            itemPrincipal.DETALHES = string.Join(", ", model.TodasObservacoes.Where(o => model.SelectedObservacoesParte[0].Contains(o.Chave)).Select(o => o.Descricao));

                    itemParteInicial.DETALHES = string.Empty;

                    // The second list is optional. A one-element array or a null second entry
                    // leaves the other half with empty text.
                    if (model.SelectedObservacoesParte.Length > 1 && model.SelectedObservacoesParte[1] != null)
                        if (model.SelectedObservacoesParte[1].Any(o => o > 0))
                            itemParteInicial.DETALHES = string.Join(", ", model.TodasObservacoes.Where(o => model.SelectedObservacoesParte[1].Contains(o.Chave)).Select(o => o.Descricao));
                }


                // At this point the parent's children are exactly the two halves, with the main
                // half first.
                var add = pedido.ITENSPEDIDOFILHOS.FirstOrDefault();
                // The first child absorbs the rounding gap so the children sum to exactly the
                // ordered quantity. Example: two halves are 0.5 each, sum 1.0, so nothing changes;
                // with three parts at 0.33 each the first would become 0.34.
                add.QUANTIDADE = pedido.ITENSPEDIDOFILHOS.FirstOrDefault().QUANTIDADE + (model.Quantidade.Value - pedido.ITENSPEDIDOFILHOS.Sum(i => i.QUANTIDADE));

                decimal? valorMaiorPartes = default(decimal?);

                // With PIZZAVALORMAIOR set to "S", both halves are priced at the dearer half. For
                // example, halves at 40 and 50 are both charged 50. Otherwise each half keeps its
                // own sale price.
                if (db.CONFIG.FirstOrDefault().PIZZAVALORMAIOR == "S")
                {
                    valorMaiorPartes = pedido.ITENSPEDIDOFILHOS.Max(i => i.PRODUTODETALHE.PRECOVENDA);
                }

                //finalmente, atribuição do valor de todos os itens do pedido
                foreach (var i in pedido.ITENSPEDIDOFILHOS)
                {
                    i.VALORUNITARIO = valorMaiorPartes != null ? valorMaiorPartes.Value : i.PRODUTODETALHE.PRECOVENDA;
                }
                // The parent's quantity was set to 0 above and its price is now 0, so the order
                // value sits on the halves.
                pedido.VALORUNITARIO = default(decimal);
            }
            #endregion
            #region Outros tipos de itens
            // Any direct child whose product is a complement is removed before the item-level
            // complements are added. Complements nested under combo options or halves are not
            // touched.
            foreach (var removerComplemento in pedido.ITENSPEDIDOFILHOS.Where(f => f.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Complemento).ToList())
            {
                pedido.ITENSPEDIDOFILHOS.Remove(removerComplemento);
            }

            // Item-level complements apply to every product type, including combos and
            // half-and-half items, and are added directly under the parent.
            if (model.SelectedComplementos != null && model.SelectedComplementos.Length > 0)
            {
                var complementos = db.PRODUTODETALHE
                    .ListarTodosParaVendaPorTipo(0, (int)ProdutoTipos.Complemento)
                    .Include(p => p.PRODUTOS)
                    .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                    .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA.Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)));

                var codigosSelecteds = model.SelectedComplementos.Select(c => c.Codigo).ToArray();

                foreach (var selected in complementos.Where(o => codigosSelecteds.Contains(o.CODIGO)))
                {
                    // If a code appears twice in the posted list, the first entry's Qtd is used,
                    // and the product is added only once.
                    var quantidadeComplemento = model.SelectedComplementos.FirstOrDefault(c => c.Codigo == selected.CODIGO).Qtd;
                    // The complement amount scales with the item quantity unless the product is
                    // sold by weight or volume or its quantity is below 1. For example, 3 items
                    // with Qtd 2 give 6. A half-and-half parent has quantity 0 here, so its
                    // complements use a base of 1.
                    var quantidadeBase = !pedido.PRODUTODETALHE.PRODUTOS.PorKgOuLt && !(pedido.QUANTIDADE < quantidadeItensSelecionados)
                        ? pedido.QUANTIDADE
                        : quantidadeItensSelecionados;

                    var itemComplemento = new ITENSPEDIDO()
                    {
                        QUANTIDADE = quantidadeComplemento * quantidadeBase,
                        PRODUTODETALHE = selected,
                        VALORUNITARIO = selected.PRECOVENDA,
                        CODIGOITEMPEDIDOTIPO = (int)PedidoItemTipos.Complemento,
                        CODIGOCOLABORADOR = null,
                        ITEMPEDIDOPAI = pedido,
                    };

                    // The code continues after any existing children, such as combo options or
                    // halves. For example, two halves coded 1 and 2 make the first complement 3.
                    itemComplemento.CODIGO = pedido.ITENSPEDIDOFILHOS != null && pedido.ITENSPEDIDOFILHOS.Count > 0
                        ? (pedido.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1)
                        : 1;

                    pedido.ITENSPEDIDOFILHOS.Add(itemComplemento);
                }
            }

            // The item text is the chosen notes joined with ", ", followed by the free-text notes.
            // For example, "Sem cebola" and "bem passado" give "Sem cebola, bem passado", and the
            // separator is added only when both are non-empty.
            pedido.DETALHES = string.Empty;

            if (model.SelectedObservacoes != null && model.SelectedObservacoes.Length > 0)
            {
                // Notes are resolved against the categories collected in forBuscaObservacoes and
                // matched by Chave against the posted codes.
                var observacoesResposta = produtoInfoService.ListarObservacaoCategorias(forBuscaObservacoes.Distinct().ToArray());
                observacoesResposta.ThrowWhenFalse();

                model.TodasObservacoes = observacoesResposta.Model.ToList();

                pedido.DETALHES = string.Join(", ", model.TodasObservacoes.Where(o => model.SelectedObservacoes.Contains(o.Chave)).Select(o => o.Descricao));
            }

            if ((!string.IsNullOrEmpty(pedido.DETALHES)) &&
                (!string.IsNullOrEmpty(model.ObservacoesAdicionais)))
                pedido.DETALHES += ", ";

            pedido.DETALHES += model.ObservacoesAdicionais;

            // The finished tree is stored only in the session order, and the client receives a
            // fixed JSON confirmation.
            pedidoSession.ITENSPEDIDO.Add(pedido);
            #endregion
            return Json(new { result = "Adicionado!" });
        }

        [HttpPost]
        public PartialViewResult ComplementosProdutoTamanhoFracionadoPrincipal(int[] codigosProdutoDetalhe)
        {
            var produtoHubService = AppFacade.CriarServiceFactory().CriarProdutoHubService();

            // The posted detail codes are sent to the hub service, which returns the complements
            // shared by them for sale. The result is rendered as the half-and-half complements
            // partial.
            var produtoComplementoCompartilhado = produtoHubService.ListarComplementosCompartilhadosPorProdutosDetalheVenda(codigosProdutoDetalhe, 0);
            produtoComplementoCompartilhado.ThrowWhenFalse();

            var produtoSimplego = produtoComplementoCompartilhado.Model
                .Select(c => new ProdutoViewModel
                {
                    Codigo = c.CodigoProdutoDetalhe,
                    CodigoCategoria = c.CodigoCategoriaProduto,
                    Descricao = c.NomeProduto,
                    Valor = c.Valor
                })
                .ToList();


            return PartialView("_ComplementosProdutoTamanhoPartial", produtoSimplego);

        }

        /// <summary>
        /// This builds the complements and notes panel for a single combo option. The item index
        /// and code are passed back so the view can tie the panel to its combo item.
        /// </summary>
        public ActionResult ComplementosObservacoesCombo(int indexComboItem, int idComboItem, int codigoProdutoDetalhe)
        {
            var model = new ComboItemOpcaoSelecionada()
            {
                ComboItemIndex = indexComboItem,
                ComboItemCodigo = idComboItem
            };
            // The chosen detail is loaded by primary key. Its display name and code become the
            // option product, with quantity and value shown as 0.
            var escolhida = this.db.PRODUTODETALHE.Find(codigoProdutoDetalhe);


            model.Produto = new ProdutoViewModel()
            {
                Codigo = escolhida.CODIGO,
                Descricao = escolhida.NomeExtendido,
                Qtd = 0,
                Valor = 0,
            };

            var produtoHubService = AppFacade.CriarServiceFactory().CriarProdutoHubService();
            // The complements offered for the option are those attached to its own detail, the
            // same service call the GET Add uses for the main product.
            var produtoComplementoAtributidos = produtoHubService.RetornaProdutosDetalheComplementoAtribuidosEmProduto(escolhida.CODIGO);
            produtoComplementoAtributidos.ThrowWhenFalse();

            var todosComplementos = produtoComplementoAtributidos.Model
                .Select(c => new ProdutoViewModel
                {
                    Codigo = c.CodigoProdutoDetalhe,
                    Descricao = c.NomeProduto,
                    Valor = c.Valor
                })
                .ToList();

            model.TodosComplementos = todosComplementos.ToList();

            // The notes are taken from the option's own category, the same lookup the POST Add
            // uses when it resolves the combo notes.
            model.TodasObservacoes =
                db.OBSERVACOES.ListarPorEtiquetas(escolhida.PRODUTOS.CODIGOETIQUETA).ToList();

            return PartialView("_ComplementosObservacoesCombo", model);
        }

        /// <summary>
        /// Builds the product rows for both listing screens. A positive category code filters the
        /// digital menu by label, and any other value searches by name or code.
        /// </summary>
        public List<ProdutoPartialViewModel> ObterProdutos(int codigoCategoria, string query = null)
        {
            IEnumerable<PRODUTOS> produtos = null;

            if (codigoCategoria > 0)
            {
                produtos = this.db.PRODUTOS.ListarCardapio()
                    .Where(p => p.CODIGOETIQUETA == codigoCategoria);
            }
            else
            {
                // Only the first CONFIG row's ATIVABUSCAPERSONALIZADAPRODUTO set to "S" turns on
                // the alternate search mode passed to ListarPorNomeOuCodigo.
                bool ativarPersonalizada = this.db.CONFIG.Select(c => c.ATIVABUSCAPERSONALIZADAPRODUTO).FirstOrDefault() == "S";

                produtos = this.db.PRODUTOS.ListarCardapio()
                    .ListarPorNomeOuCodigo(query, ativarPersonalizada);
            }

            // HasWizard is true only for a non-personalizable product with exactly one non-deleted
            // detail that has an active wizard. For example, two such details give false. IsCombo
            // treats a missing type as 0.
            var produtosResposta = produtos.Select(p => new ProdutoPartialViewModel()
            {
                CodigoCategoria = p.CODIGOETIQUETA,
                CodigoProduto = p.CODIGO,
                EstoqueControlado = p.EstoqueEhControlado,
                NomeCategoria = p.ETIQUETAS.DESCRICAO,
                NomeProduto = p.NomeExtendido,
                DescricaoProduto = p.DESCRICAO,
                UnidadeComercializacao = p.UNIDADECOMERCIALIZACAO1.SIGLA,
                Personalizavel = p.PERSONALIZAVEL,
                PorKgOuLt = p.PorKgOuLt,
                PrecoCusto = p.PrecoCusto,
                PrecoVenda = p.PrecoVenda,
                QtdEstoque = p.QtdEstoque,
                HasWizard = !p.PERSONALIZAVEL && p.PRODUTODETALHE.Count(pd => !pd.DATADELETE.HasValue && pd.PRODUTODETALHEWIZARD != null && pd.PRODUTODETALHEWIZARD.WIZARD.Any(w => !w.PRODUTODETALHEWIZARD.DATADELETE.HasValue && !w.DATADELETE.HasValue && !w.WIZARDPERGUNTAS.DATADELETE.HasValue)) == 1,
                IsCombo = p.CODIGOPRODUTOTIPO.GetValueOrDefault() == (int)ProdutoTipos.Combo
            });


            return produtosResposta.ToList();
        }

        /// <summary>
        /// The controller disposes its own db context when disposed explicitly, then lets the base
        /// class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
