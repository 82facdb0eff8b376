/*
 * Connects the order screens to the product and sales services. It lists products straight from
 * the database context. It builds view models for the combo, size and wizard screens. It turns the
 * choices made on those screens back into item structures valued by the sales hub service, and
 * keeps a caller-owned ListaEstrutura in step as quantities rise or fall. It then creates or
 * updates the order, adds items, tags it and copies items. Each method creates its own service
 * factory, so the class keeps no state between calls. All methods except ListarProdutos log
 * exceptions and return them inside a response object instead of throwing.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Mobile.Comanda.Controllers;
using Consumer.Services.V20;
using Consumer.Services.V20.Pedidos;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using CALVONO.Consumer.Mobile.Helpers;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using CALVONO.Consumer.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Consumer.Abstractions.Misc;
using Consumer.Common;
using Consumer.Common.Db;
using Consumer.Common.Misc.Sequences;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.Models;
using CALVONO.Consumer.Mobile;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;

namespace CALVONO.Consumer.Mobile.App_Code
{
    /// <summary>
    /// Stateless bridge: every method takes everything it needs as arguments and creates its
    /// services on each call, so one instance can be reused across requests.
    /// </summary>
    public class PedidoBridge
    {
        /// <summary>
        /// Reads products directly through ConsumerContext rather than the service layer; a
        /// positive codCategoria selects a category listing and ignores query, while zero or a
        /// negative value switches to a text search by name or code.
        /// </summary>
        public ListResponse<ProdutoPartialViewModel> ListarProdutos(int codCategoria, string query)
        {
            // The context is created per call and used only inside this method.
            var context = new ConsumerContext();

            IEnumerable<PRODUTOS> produtos = null;

            // Category browsing: only products whose CODIGOETIQUETA equals the requested category
            // survive, after the ListarComanda pre-filter applied in both branches.
            if (codCategoria > 0)
            {
                produtos = context.PRODUTOS
                    .ListarComanda()
                    .Where(p => p.CODIGOETIQUETA == codCategoria);
            }
            else
            {
                // The search mode comes from the first CONFIG row; with no rows FirstOrDefault
                // yields null, which is not "S", so the plain search is used.
                var configPesqNomeExt = context.CONFIG.Select(c => c.ATIVABUSCAPERSONALIZADAPRODUTO).FirstOrDefault();
                // Only the exact string "S" enables the extended-name search; any other value,
                // including lowercase "s", leaves it off.
                var deveBuscarPorNomeExtendido = configPesqNomeExt == "S";

                // Passes the raw query and the flag to ListarPorNomeOuCodigo, which decides how a
                // name or code is matched.
                produtos = context.PRODUTOS
                    .ListarComanda()
                    .ListarPorNomeOuCodigo(query, deveBuscarPorNomeExtendido);
            }

            // The projection is built on the query result, so the per-product navigation reads
            // (ETIQUETAS, PRODUTODETALHE) happen when the response enumerates it.
            return new ListResponse<ProdutoPartialViewModel>(
                produtos.Select(p =>
                {
                    // HasWizard is true only when exactly one non-deleted detail reports
                    // HasWizard: one qualifying detail gives true, while zero or two give false.
                    // IsCombo treats a null CODIGOPRODUTOTIPO as 0 before comparing with the Combo
                    // type.
                    var model = new ProdutoPartialViewModel
                    {
                        CodigoCategoria = p.CODIGOETIQUETA,
                        CodigoProduto = p.CODIGO,
                        EstoqueControlado = p.EstoqueEhControlado,
                        NomeCategoria = p.ETIQUETAS.DESCRICAO,
                        NomeProduto = p.NomeExtendido,
                        Personalizavel = p.PERSONALIZAVEL,
                        PorKgOuLt = p.PorKgOuLt,
                        PrecoCusto = p.PrecoCusto,
                        PrecoVenda = p.PrecoVenda,
                        QtdEstoque = p.QtdEstoque,
                        HasWizard = p.PRODUTODETALHE.Count(pd => !pd.DATADELETE.HasValue && pd.HasWizard()) == 1,
                        IsCombo = p.CODIGOPRODUTOTIPO.GetValueOrDefault() == (int)ProdutoTipos.Combo
                    };

                    return model;
                })
            );
        }

        /// <summary>
        /// Returns the item structures of an existing order as reported by the sales hub service,
        /// copied into a new list for the response.
        /// </summary>
        public ListResponse<ItemEstruturaModel> ListarEstrutura(int codPedido)
        {
            try
            {
                // A new service factory and hub service are created for this single call.
                var result = AppFacade.CriarServiceFactory().CriarVendaHubService().ListarEstrutura(codPedido);
                // The response is checked before its Model is enumerated; a failure lands in the
                // catch below and becomes a failed ListResponse.
                result.ThrowWhenFalse();

                // Items are copied one by one into a List so the response holds a concrete list
                // rather than the service's enumerable.
                var generateList = new List<ItemEstruturaModel>();

                foreach (var item in result.Model)
                {
                    generateList.Add(item);
                }

                return new ListResponse<ItemEstruturaModel>(generateList);
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                // The exception goes back inside the response, so callers must inspect the
                // response instead of catching.
                return new ListResponse<ItemEstruturaModel>(ex);
            }
        }

        /// <summary>
        /// Builds the combo-selection screen for a product: its detail, each combo slot ordered by
        /// slot code, and each slot's options ordered by description, with single-option slots
        /// preselected.
        /// </summary>
        public SingleResponse<AddComboViewModel> CriarComboViewModel(int codProduto)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();

                // The product is looked up with OpcoesCodigoProduto.Produto, so codProduto is read
                // as a product code; the returned Codigo is the product-detail code used from here
                // on.
                var responseProdDetalhe = serviceProdInfo.ObterProdutoDetalhe(codProduto, OpcoesCodigoProduto.Produto);
                responseProdDetalhe.ThrowWhenFalse();

                var produto = responseProdDetalhe.Model;

                // Combo slots are listed by the detail code, not by the codProduto argument.
                var responseComboItens = serviceProdInfo.ListarComboItemEstrutura(produto.Codigo);
                responseComboItens.ThrowWhenFalse();

                // A product with no combo slots is rejected with the NaoCombo resource message,
                // returned as a failed response through the catch.
                if (!responseComboItens.Model.Any())
                {
                    throw new RuleValidationException(PedidoControllerRes.NaoCombo);
                }

                // CodigoProdutoDetalhe keeps the detail code needed later by CriarEstruturaCombo,
                // while CodigoProduto keeps the product code. Option Qtd and Valor come from the
                // combo configuration (Quantidade and PrecoNoCombo), not from the option's regular
                // price.
                var model = new AddComboViewModel
                {
                    CodigoProdutoDetalhe = produto.Codigo,
                    CodigoProduto = produto.CodigoProduto,
                    NomeProdutoExtendido = produto.NomeExtendido,
                    CodigoEtiqueta = produto.CodigoCategoria,
                    ComboItens = responseComboItens.Model
                        .OrderBy(r => r.ComboItem.CodigoComboItem)
                        .Select(r => new ComboItemViewModel
                        {
                            Codigo = r.ComboItem.CodigoComboItem,
                            Nome = r.ComboItem.NomeComboItem,
                            Obrigatorio = r.ComboItem.Obrigatorio,
                            TodasOpcoes = r.ComboItemOpcoes.Select(op =>
                                new ComboItemOpcaoSelecionada
                                {
                                    Produto = new ProdutoViewModel
                                    {
                                        Codigo = op.CodigoProdutoDetalhe,
                                        Descricao = op.NomeProdutoDetalhe,
                                        Qtd = op.Quantidade,
                                        Valor = op.PrecoNoCombo
                                    }
                                })
                                .OrderBy(d => d.Produto.Descricao)
                                .ToList()
                        })
                        .ToList()
                };

                // When a slot has exactly one option there is nothing to choose, so it is
                // preselected. For example, a slot with options [Cola] gets OpcaoSelecionada =
                // Cola, while a slot with [Cola, Juice] stays unselected.
                foreach (var comboItem in model.ComboItens)
                {
                    if (comboItem.TodasOpcoes.Count == 1)
                    {
                        comboItem.OpcaoSelecionada = comboItem.TodasOpcoes.FirstOrDefault();
                    }
                }

                return new SingleResponse<AddComboViewModel>(model);
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<AddComboViewModel>(ex);
            }
        }

        /// <summary>
        /// Builds the size-selection screen for a product. It gathers the available sizes, each
        /// flagged with whether it has active wizard questions, the flavours that may be combined
        /// as parts, and the observations of the product's category.
        /// </summary>
        public SingleResponse<ItemPedidoTamanhoViewModels> CriarProdutoTamanhoViewModel(int codProduto)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();
                var serviceProdPerso = serviceFactory.CriarProdutoPersonalizadoService();

                // The product is needed only for its code, name and category in the final view
                // model.
                var responseProdVenda = serviceProdInfo.Selecionar(codProduto);
                responseProdVenda.ThrowWhenFalse();

                var produto = responseProdVenda.Model;

                // Sizes are restricted to the PDV sales platform; the same filter is rebuilt
                // before the parts query.
                var filtroPlataforma = new PesquisaProdutoTamanhoParam(PlataformaVendaProdutos.PDV);

                var responseTamantosSelecionados = serviceProdInfo.ListarDetalheTamanhoPorProduto(codProduto, filtroPlataforma);
                responseTamantosSelecionados.ThrowWhenFalse();

                var produtoTamanho = responseTamantosSelecionados.Model.FirstOrDefault();

                var tamanhos = new List<ProdutoTamanhoViewModel>();

                // One ProdutoTamanhoViewModel per size detail, in the order the service returns
                // them.
                foreach (var tam in responseTamantosSelecionados.Model)
                {
                    var model = new ProdutoTamanhoViewModel()
                    {
                        Codigo = tam.CodigoProdutoDetalhe,
                        Valor = tam.PrecoVenda,
                        CodigoTamanho = tam.CodigoTamanho,
                        Descricao = tam.DescricaoTamanho,
                        Sigla = tam.SiglaTamanho,
                        QtdMaximaPartes = tam.QtdMaximaPartes,
                    };

                    // This makes one extra service call per size, to set HasWizard from whether
                    // that size detail has active questions.
                    var responseWizard = serviceProdInfo.VerificarPerguntasAtivas(tam.CodigoProdutoDetalhe);
                    responseWizard.ThrowWhenFalse();
                    model.HasWizard = responseWizard.Model;

                    tamanhos.Add(model);
                }

                // The product's customisation record supplies the code whose sizes define which
                // flavours can be parts.
                var responseProdPerso = serviceProdPerso.SelecionarPorProduto(codProduto);
                responseProdPerso.ThrowWhenFalse();

                var tamanhoPartes = responseProdPerso.Model;

                filtroPlataforma = new PesquisaProdutoTamanhoParam(PlataformaVendaProdutos.PDV);

                // Lists, for the PDV platform, the product details that can be chosen as parts of
                // this customised product.
                var responseTamantosPartesPossiveis = serviceProdInfo.ListarDetalheTamanhoPorProdutoPersonalizado(tamanhoPartes.Codigo, filtroPlataforma);
                responseTamantosPartesPossiveis.ThrowWhenFalse();

                // Parts are sorted alphabetically by product name. Unlike the size list, they
                // carry no QtdMaximaPartes or HasWizard.
                var todosPartesasPossiveis = responseTamantosPartesPossiveis.Model
                                            .Select(c => new ProdutoTamanhoViewModel()
                                            {
                                                Codigo = c.CodigoProdutoDetalhe,
                                                Descricao = c.NomeProduto,
                                                Valor = c.PrecoVenda,
                                                CodigoTamanho = c.CodigoTamanho,
                                                Sigla = c.SiglaTamanho,
                                            })
                                            .OrderBy(r => r.Descricao)
                                            .ToList();


                // Observations are listed for the product's category, not for the individual size.
                var responseParaAvisarApenasComanda = serviceProdInfo.ListarObservacao(produto.CodigoCategoria);
                responseParaAvisarApenasComanda.ThrowWhenFalse();

                var viewModel = new ItemPedidoTamanhoViewModels()
                {
                    CodigoProduto = produto.Codigo,
                    NomeProduto = produto.Nome,
                    CodigoEtiqueta = produto.CodigoCategoria,
                    TodosTamanhos = tamanhos,
                    TodasObservacoes = responseParaAvisarApenasComanda.Model.ToList(),
                    TodasPartes = todosPartesasPossiveis,
                };

                return new SingleResponse<ItemPedidoTamanhoViewModels>(viewModel);
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<ItemPedidoTamanhoViewModels>(ex);
            }
        }

        /// <summary>
        /// Builds the wizard (question-and-answer) screen for one product detail. It covers the
        /// detail itself, its image, its parts when it is a size product, each question with its
        /// options, and the observations for all categories involved.
        /// </summary>
        public SingleResponse<ProdutoDetalheViewModel> CriarWizardViewModel(int codProduto, int? codTamanho)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();
                var servicePergunta = serviceFactory.CriarPerguntaService();

                SingleResponse<ProdutoDetalheVendaViewModel> responseProdDetalhe;

                // With a size code the detail is found by product plus size. Without one,
                // codProduto is treated as a detail code through OpcoesCodigoProduto.Detalhe.
                if (codTamanho.HasValue)
                {
                    responseProdDetalhe = serviceProdInfo.SelecionarDetalhe(codProduto, codTamanho.Value);
                }
                else
                {
                    responseProdDetalhe = serviceProdInfo.ObterProdutoDetalhe(codProduto, OpcoesCodigoProduto.Detalhe);
                }

                responseProdDetalhe.ThrowWhenFalse();

                var produtoDetalhe = responseProdDetalhe.Model;

                // A successful response with no model is turned into a "not found" validation
                // failure.
                if (produtoDetalhe == null)
                {
                    throw new RuleValidationException("Produto não encontrado.");
                }

                // Only question codes are fetched here; each question is loaded separately in the
                // loop below.
                var responsePergunta = servicePergunta.SelecionarCodigoPerguntas(produtoDetalhe.Codigo);
                responsePergunta.ThrowWhenFalse();

                var idsPergunta = responsePergunta.Model;

                // A detail without questions cannot open the wizard and fails with the SemWizard
                // message.
                if (!idsPergunta.Any())
                {
                    throw new RuleValidationException(WizardControllerRes.SemWizard);
                }

                // The image is looked up as "<detail code>.jpg" in the mobile photo folder. For
                // example, detail 57 maps to 57.jpg, and the default product photo is used when
                // that file is absent.
                var imagePath = Path.Combine(PathHelper.CaminhoFotosMobile, $"{produtoDetalhe.Codigo}.jpg");

                if (!File.Exists(imagePath))
                {
                    imagePath = PathHelper.FotoPadraoProduto;
                }

                var model = new ProdutoDetalheViewModel
                {
                    CodigoProdutoDetalhe = produtoDetalhe.Codigo,
                    CodigoProduto = produtoDetalhe.CodigoProduto,
                    Nome = produtoDetalhe.NomeExtendidoTamanho,
                    UrlImage = imagePath,
                };

                // Parts and the part limit are filled only for size products. For any other type
                // TodasPartes stays null, which the observation step below depends on.
                if (produtoDetalhe.Tipo == ProdutoTipos.ProdutoTamanho)
                {
                    // CodigoTamanho is read with .Value, so a size product is expected to carry a
                    // size code.
                    var responseBuscaTamanho = serviceProdInfo.SelecionarTamanho(produtoDetalhe.CodigoTamanho.Value);
                    responseBuscaTamanho.ThrowWhenFalse();

                    var tamanho = responseBuscaTamanho.Model;

                    // Unlike CriarProdutoTamanhoViewModel, the parts query is narrowed to the same
                    // size code, so only flavours in this size are offered.
                    var filtroPlataforma = new PesquisaProdutoTamanhoParam(PlataformaVendaProdutos.PDV)
                    {
                        CodigoTamanho = tamanho.Codigo
                    };

                    // The candidates come from the customised product linked to the size, not from
                    // the current product.
                    var responseBuscaPartePossiveis = serviceProdInfo.ListarDetalheTamanhoPorProdutoPersonalizado(tamanho.CodigoProdutoPersonalizado, filtroPlataforma);
                    responseBuscaPartePossiveis.ThrowWhenFalse();

                    model.TodasPartes = responseBuscaPartePossiveis.Model
                        .Select(c => new ProdutoTamanhoViewModel()
                        {
                            Codigo = c.CodigoProdutoDetalhe,
                            Descricao = c.NomeProduto,
                            Valor = c.PrecoVenda,
                            CodigoTamanho = c.CodigoTamanho,
                            Sigla = c.SiglaTamanho,
                        })
                        .ToList();

                    // Each part is loaded again just to learn its category, one service call per
                    // part; those categories feed the observation lookup at the end.
                    foreach (var parte in model.TodasPartes)
                    {
                        var responseDetalheParte = serviceProdInfo.SelecionarDetalhe(parte.Codigo);
                        responseDetalheParte.ThrowWhenFalse();

                        parte.CodigoCategoria = responseDetalheParte.Model.CodigoCategoria;
                    }

                    // The size's part limit is copied for the screen; CriarEstruturasWizard does
                    // not check it.
                    model.QtdMaximaPartes = tamanho.QtdMaximaPartes;
                }

                // Questions keep the order of the codes returned by SelecionarCodigoPerguntas.
                model.Perguntas = new List<WizardPerguntaViewModel>();

                foreach (var idPergunta in idsPergunta)
                {
                    var responseSelecionarPergunta = servicePergunta.SelecionarPergunta(idPergunta);
                    responseSelecionarPergunta.ThrowWhenFalse();

                    var pergunta = responseSelecionarPergunta.Model;

                    var perguntaModel = new WizardPerguntaViewModel
                    {
                        CodigoPergunta = pergunta.Codigo,
                        Descricao = pergunta.Descricao,
                        Instrucao = pergunta.Instrucoes,
                        QtdRespostaMin = pergunta.QtdRespostasMin,
                        QtdRespostaMax = pergunta.QtdRespostasMax,
                        QtdItensMin = pergunta.QtdItensMin,
                        QtdItensMax = pergunta.QtdItensMax,
                        TipoResposta = pergunta.TipoResposta,
                    };

                    // Turns a color name into six hex digits. ToArgb of an opaque color has alpha
                    // FF, so the x6 format gives eight digits, and Substring(3) drops "#ff". For
                    // example, Red gives 0xFFFF0000, then "#ffff0000", then "ff0000".
                    perguntaModel.ColorHex = $"#{(Color.FromName(pergunta.Cor).ToArgb()):x6}".Substring(3);

                    model.Perguntas.Add(perguntaModel);

                    // The question is already in model.Perguntas, so filling Opcoes after adding
                    // it still shows up in the model.
                    perguntaModel.Opcoes = new List<WizardOpcaoViewModel>();

                    // Options are listed by question code and answer type, so the same question
                    // code can produce different option sets per type.
                    var responseOpcoes = servicePergunta.ListarOpcoes(pergunta.Codigo,pergunta.TipoResposta);
                    responseOpcoes.ThrowWhenFalse();

                    foreach (var respostaOpcao in responseOpcoes.Model)
                    {
                        var opcaoResposta = new WizardOpcaoViewModel
                        {
                            CodigoOpcao = respostaOpcao.Codigo,
                            CodigoProdutoDetalhe = respostaOpcao.CodigoProdutoDetalhe,
                            Descricao = respostaOpcao.RespostaDescricao,
                            DescricaoCupom = respostaOpcao.ObservacaoCupom,
                            PrecoFormatado = respostaOpcao.PrecoDescricao,
                            PrecoVenda = respostaOpcao.PrecoVenda,
                            QtdItensMin = respostaOpcao.QtdMin,
                            QtdItensMax = respostaOpcao.QtdMax
                        };

                        perguntaModel.Opcoes.Add(opcaoResposta);
                    }
                }

                // Builds the category set for observations from the part categories plus the
                // product's own category.
                List<int> idTamanhos;

                // TodasPartes is null unless the size branch ran, in which case the list starts
                // empty.
                if (model.TodasPartes != null)
                {
                    idTamanhos = model.TodasPartes.Select(t => t.CodigoCategoria).Distinct().ToList();
                }
                else
                {
                    idTamanhos = new List<int>();
                }

                // The main detail's category is always included, so the array is never empty.
                idTamanhos.Add(produtoDetalhe.CodigoCategoria);

                // Distinct runs again because the added category may already be present. For
                // example, part categories [4, 4, 7] give [4, 7], adding 4 gives [4, 7, 4], and
                // the final array is [4, 7].
                var idTamArr = idTamanhos.Distinct().ToArray();

                // A single call returns the observations of every collected category.
                var responseOberservacoes = serviceProdInfo.ListarObservacaoCategorias(idTamArr);
                responseOberservacoes.ThrowWhenFalse();

                model.TodasObservacoes = responseOberservacoes.Model.ToList();

                return new SingleResponse<ProdutoDetalheViewModel>(model);
            }
            catch (Exception e)
            {
                AppFacade.Logger?.WriteException(e);
                return new SingleResponse<ProdutoDetalheViewModel>(e);
            }
        }

        /// <summary>
        /// Returns the complements shared by all the given product details (the parts of a
        /// fractioned size), mapped to ProdutoViewModel.
        /// </summary>
        public ListResponse<ProdutoViewModel> SelecionarComplementosTamanhoFracionado(int[] codProdutoDetalheLista)
        {
            try
            {
                // This lookup uses the Principal sales platform, whereas the size and part
                // listings above use PDV.
                var response = AppFacade.CriarServiceFactory().CriarProdutoHubService().ListarComplementosCompartilhadosPorProdutosDetalheVenda(codProdutoDetalheLista, PlataformaVendaProdutos.Principal);
                response.ThrowWhenFalse();

                var produtoLista = response.Model.ToList();

                // Each complement keeps its category code, so the screen can group complements by
                // category.
                return new ListResponse<ProdutoViewModel>(produtoLista?.Select(c => new ProdutoViewModel
                {
                    Codigo = c.CodigoProdutoDetalhe,
                    CodigoCategoria = c.CodigoCategoriaProduto,
                    Descricao = c.NomeProduto,
                    Valor = c.Valor
                }).ToList());
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new ListResponse<ProdutoViewModel>(ex);
            }
        }

        /// <summary>
        /// Returns the observations for a fractioned-size item, taken from the first product detail
        /// in the array only.
        /// </summary>
        public SingleResponse<ObservacaoViewModel> SelecionarObservacoesTamanhoFracionado(int[] codProdutoDetalheLista)
        {
            try
            {
                var service = AppFacade.CriarServiceFactory().CriarProdutoInfoService();
                // FirstOrDefault on an int array gives 0 when the array is empty, so the service
                // is then asked for detail 0.
                var cod = codProdutoDetalheLista.FirstOrDefault();
                var response = service.ListarObservacaoProduto(cod);
                response.ThrowWhenFalse();

                // The model is assigned as returned by the service, without conversion to a list.
                return new SingleResponse<ObservacaoViewModel>(new ObservacaoViewModel
                {
                    TodasObservacoes = response.Model
                });
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<ObservacaoViewModel>(ex);
            }
        }

        /// <summary>
        /// Applies a quantity change to an item in the caller's ListaEstrutura and returns the
        /// affected entry. Without codigo it creates a new structure; with codigo it picks an
        /// action from the entry's state and the sign of qtde. A positive qtde adds, and zero or a
        /// negative qtde reduces or removes.
        /// </summary>
        public SingleResponse<Sequence32<ItemEstruturaModel>> AumentarOuDiminuir(ListaEstrutura lista, decimal qtde, int? codigo, int? codigoProduto, PedidoOrigens? origem)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceEstrutura = serviceFactory.CriarVendaHubService();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();

                ItemEstruturaModel model;
                Sequence32<ItemEstruturaModel> seq;
                // The action starts Undefined and is always replaced in the codigo branch before
                // use.
                var action = ListActionTypes.Undefined;

                // No list code means a new item: the hub service builds the structure from the
                // product code, quantity and origin.
                if (!codigo.HasValue)
                {
                    // CalcularTotais asks the service to value the new structure while creating
                    // it.
                    var param = new CriarEstruturaItemParam
                    {
                        CodigoProduto = codigoProduto,
                        Quantidade = qtde,
                        CalcularTotais = true,
                        Origem = origem
                    };

                    var responseNovo = serviceEstrutura.CriarNovaEstrutura(param);
                    responseNovo.ThrowWhenFalse();

                    model = responseNovo.Model;

                    // The returned index is the key under which the new entry can be found again.
                    var idx = lista.Add(model);

                    // The response wraps the list's own entry for the new item, not the raw model.
                    return new SingleResponse<Sequence32<ItemEstruturaModel>>(lista.Find(idx));
                }
                else
                {
                    // The entry is looked up by its list code; later changes to seq act on the
                    // entry held by the list.
                    seq = lista.Find(codigo.Value);

                    // Entries flagged IsNew may be changed in place; other entries are never
                    // edited in place and are either cloned or removed.
                    if (seq.IsNew)
                    {
                        // For a new entry with a positive qtde, fractioned and customised-size
                        // items grow in place, while any other type gets a separate cloned line.
                        if (qtde > decimal.Zero)
                        {
                            if (seq.Content.Principal.Item.TipoItem == PedidoItemTipos.ProdutoFracionado
                                || seq.Content.Principal.Item.TipoItem == PedidoItemTipos.ProdutoTamanhoPersonalizado
                            )
                            {
                                action = ListActionTypes.ChangeCurrent;
                            }
                            else
                            {
                                action = ListActionTypes.AddNewMasterDetail;
                            }
                        }
                        else
                        {
                            // For a new entry, zero or a negative qtde is added to the current
                            // quantity; hitting zero or below turns into Delete below.
                            action = ListActionTypes.DecreaseCurrent;
                        }
                    }
                    else
                    {
                        // For a non-new entry, a positive qtde adds a cloned line. A reduction
                        // smaller than the current quantity becomes ChangeCloned, and anything
                        // else becomes Delete. For example, with quantity 3, -1 gives ChangeCloned
                        // and -3 gives Delete.
                        if (qtde > decimal.Zero)
                        {
                            action = ListActionTypes.AddNewMasterDetail;
                        }
                        else if (Math.Abs(qtde) < seq.Content.Principal.Item.Quantidade)
                        {
                            action = ListActionTypes.ChangeCloned;
                        }
                        else
                        {
                            action = ListActionTypes.Delete;
                        }
                    }

                    // Both AddNewMasterDetail and ChangeCloned add a new entry carrying qtde as
                    // its quantity, so a reduction appears as a negative-quantity line.
                    bool shouldClone = action == ListActionTypes.AddNewMasterDetail || action == ListActionTypes.ChangeCloned;

                    if (shouldClone)
                    {
                        // The clone, not seq.Content, is changed, so the existing entry keeps its
                        // quantity here.
                        model = seq.Content.Clone();
                        model.Principal.Item.Quantidade = qtde;

                        // Every changed structure is revalued before it enters the list, so totals
                        // match the new quantity.
                        var response = serviceEstrutura.CalcularValorEstrutura(model);
                        response.ThrowWhenFalse();

                        // The cloned line gets its own list entry; the method still returns seq,
                        // the original entry.
                        lista.Add(response.Model);
                    }
                    else if (action == ListActionTypes.ChangeCurrent || action == ListActionTypes.DecreaseCurrent)
                    {
                        // In-place change: for example, quantity 1 with qtde -2 becomes -1.
                        seq.Content.Principal.Item.Quantidade += qtde;

                        // A quantity at or below zero is clamped to zero and turned into a delete.
                        // For example, -1 becomes 0 and the action becomes Delete.
                        if (seq.Content.Principal.Item.Quantidade <= decimal.Zero)
                        {
                            seq.Content.Principal.Item.Quantidade = decimal.Zero;

                            action = ListActionTypes.Delete;
                        }

                        // The revalued model replaces the entry's content, so the list holds the
                        // priced version.
                        var responseCalcValor = serviceEstrutura.CalcularValorEstrutura(seq.Content);
                        responseCalcValor.ThrowWhenFalse();

                        seq.Content = responseCalcValor.Model;
                    }

                    // Delete and ChangeCloned both retire the original entry; for ChangeCloned the
                    // cloned negative line stays in the list.
                    if (action == ListActionTypes.Delete || action == ListActionTypes.ChangeCloned)
                    {
                        // The entry is only marked removed, so the caller still receives it
                        // flagged as removed.
                        seq.Removed = true;

                        // An item whose Codigo is 0 is removed from the list outright, while an
                        // item with a nonzero code stays, marked removed.
                        if (seq.Content.Principal.Item.Codigo == 0)
                        {
                            lista.Remove(codigo.Value);
                        }

                        // The retired entry's quantity is zeroed after the optional removal, on
                        // the same seq object returned to the caller.
                        seq.Content.Principal.Item.Quantidade = decimal.Zero;
                    }

                    // The response carries seq, whose Removed flag and quantity tell the caller
                    // what happened.
                    return new SingleResponse<Sequence32<ItemEstruturaModel>>(seq);
                }
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<Sequence32<ItemEstruturaModel>>(ex);
            }
        }

        /// <summary>
        /// Removes an entry from the caller's ListaEstrutura by its list code; no service is called
        /// for the removal.
        /// </summary>
        public IExecutionResponse Remover(ListaEstrutura lista, int codigo)
        {
            // ret is set only after Remove succeeds, so when Remove throws the method logs and
            // returns null and callers must check for null.
            IExecutionResponse ret = null;

            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceEstrutura = serviceFactory.CriarVendaHubService();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();

                // The whole entry goes, whatever its quantity; compare AumentarOuDiminuir, which
                // may only mark an entry removed.
                lista.Remove(codigo);

                ret = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Turns a filled combo screen into a valued item structure: a parent Combo item, one child
        /// group per combo slot built from the chosen option, then a valuation of the whole.
        /// </summary>
        public SingleResponse<ItemEstruturaModel> CriarEstruturaCombo(AddComboViewModel model, int codColaborador)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceEstrutura = serviceFactory.CriarVendaHubService();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();

                // The parent starts at quantity zero and records the collaborator and the
                // PDVScreenPreparos origin.
                var paramItemPai = new CriarItemParam
                {
                    CodigoProdutoDetalhe = model.CodigoProdutoDetalhe,
                    Nome = model.NomeProdutoExtendido,
                    Tipo = PedidoItemTipos.Combo,
                    Origem = PedidoOrigens.PDVScreenPreparos,
                    Quantidade = decimal.Zero,
                    CodigoColaborador = codColaborador
                };

                var responseItemPai = serviceEstrutura.CriarItem(paramItemPai);
                responseItemPai.ThrowWhenFalse();

                // The parent item becomes the principal of a new structure; the combo children are
                // attached as Filhos below.
                var estrutura = new ItemEstruturaModel(new ItemGrupoModel(responseItemPai.Model));

                var combos = new List<ComboItemInfo>();

                // Every slot needs OpcaoSelecionada set. A slot left unselected throws on
                // .Produto, which is caught and returned as a failed response.
                foreach (var comboItem in model.ComboItens)
                {
                    // Each call fetches the slot configuration for the chosen product detail.
                    var responseCombo = serviceProdInfo.SelecionarComboItemInfo(comboItem.Codigo, comboItem.OpcaoSelecionada.Produto.Codigo);
                    responseCombo.ThrowWhenFalse();

                    combos.Add(responseCombo.Model);
                }

                // All child groups are created in one call from the collected slot infos, in slot
                // order.
                var responseCriarItens = serviceEstrutura.CriarFilhosCombo(combos);
                responseCriarItens.ThrowWhenFalse();

                foreach (var grupo in responseCriarItens.Model)
                {
                    estrutura.Filhos.Add(grupo);
                }

                // Valuation happens only after all children are attached, so the combo total
                // includes them.
                var responseCalculo = serviceEstrutura.CalcularValorEstrutura(estrutura);
                responseCalculo.ThrowWhenFalse();

                // The valuation response is returned as is, so its model is the priced structure.
                return responseCalculo;
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<ItemEstruturaModel>(ex);
            }
        }

        /// <summary>
        /// Turns a filled size screen into a valued item structure. It covers the main flavour at
        /// the chosen size, optional parts that must share that size, complements with a positive
        /// quantity, and observations.
        /// </summary>
        public SingleResponse<ItemEstruturaModel> CriarEstruturaTamanho(ItemPedidoTamanhoViewModels model, int codColaborador)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceEstrutura = serviceFactory.CriarVendaHubService();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();

                // The main detail is located by product code plus the selected size.
                var responseProdDetalhePrincipal = serviceProdInfo.SelecionarDetalhe(model.CodigoProduto, model.Tamanho);
                responseProdDetalhePrincipal.ThrowWhenFalse();

                var produtoDetalhePrincipal = responseProdDetalhePrincipal.Model;

                // SaboresSelecionados starts empty; parts are added only after passing the size
                // check below.
                var param = new CriacaoEstruturaTamanhoParam
                {
                    SaborPrincipal = produtoDetalhePrincipal,
                    SaboresSelecionados = new List<IProdutoDetalheVendaInfo>(),
                    CodigoColaborador = codColaborador,
                    Origem = PedidoOrigens.PDVScreenPreparos
                };

                // Empty by default, so with no selection the loop below does nothing.
                int[] idsTamanhosPartes = new int[0];

                if (model.SelectedPartes != null)
                {
                    // Zero and negative part codes are dropped, as they stand for unfilled slots.
                    idsTamanhosPartes = model.SelectedPartes.Where(r => r > 0).ToArray();

                    // Fails when more parts are chosen than the main detail allows. For example, a
                    // maximum of 2 with 3 parts gives 2 < 3, and the error is raised.
                    if (produtoDetalhePrincipal.QuantidadeMaximaPartes < idsTamanhosPartes.Length)
                    {
                        // The message is given the part count plus one and the maximum. With 3
                        // parts and a maximum of 2, it receives 4 and 2.
                        throw new RuleValidationException(string.Format(PedidoControllerRes.QtdePartesMax, idsTamanhosPartes.Length + 1, produtoDetalhePrincipal.QuantidadeMaximaPartes));
                    }
                }

                ProdutoViewModel[] complementos = new ProdutoViewModel[0];

                // Each part is loaded on its own so that its size can be compared with the main
                // detail.
                foreach (var idParte in idsTamanhosPartes)
                {
                    var responseDetalhes = serviceProdInfo.SelecionarDetalhe(idParte);
                    responseDetalhes.ThrowWhenFalse();

                    var detalheProduto = responseDetalhes.Model;

                    // A part in a different size aborts the whole structure with the
                    // ParteDiferente message.
                    if (produtoDetalhePrincipal.CodigoTamanho != detalheProduto.CodigoTamanho)
                    {
                        throw new RuleValidationException(string.Format(PedidoControllerRes.ParteDiferente,
                            detalheProduto.NomeExtendido, produtoDetalhePrincipal.NomeExtendido));
                    }

                    param.SaboresSelecionados.Add(detalheProduto);
                }

                // The first argument is passed as null; the structure is built from param alone.
                var responseEstrutura = serviceEstrutura.CriarEstruturaTamanho(null, param);
                responseEstrutura.ThrowWhenFalse();

                var estrutura = responseEstrutura.Model;

                // Only complements with a positive quantity are created, so zero-quantity entries
                // left on the screen are ignored.
                if (model.SelectedComplementos != null)
                {
                    complementos = model.SelectedComplementos.Where(r => r.Qtd > decimal.Zero).ToArray();
                }

                // Each complement becomes an item through CriarItem and is attached to the
                // principal group.
                foreach (var comple in complementos)
                {
                    var paramItemComplemento = new CriarItemParam
                    {
                        Tipo = PedidoItemTipos.Complemento,
                        Origem = PedidoOrigens.PDVScreenPreparos,
                        CodigoProdutoDetalhe = comple.Codigo,
                        Quantidade = comple.Qtd,
                        CodigoColaborador = codColaborador
                    };

                    var responseItemCompleme = serviceEstrutura.CriarItem(paramItemComplemento);
                    responseItemCompleme.ThrowWhenFalse();

                    var itemCompleme = responseItemCompleme.Model;

                    estrutura.Principal.Complementos.Add(itemCompleme);
                }

                // Free-text observation is copied as entered, null included.
                estrutura.Principal.Item.Observacao.Livre = model.ObservacoesAdicionais;
                // The observation list is reset first, so an empty selection leaves the item with
                // no listed observations.
                estrutura.Principal.Item.Observacao.Lista = new List<ItemExibicaoInt32>();

                // Selected observation codes are resolved through the service into display items.
                if (model.SelectedObservacoes != null && model.SelectedObservacoes.Any())
                {
                    var paramObservacao = new PesquisaObservacaoParam();
                    paramObservacao.CodigosSelecionados = model.SelectedObservacoes;

                    var responseObservacao = serviceProdInfo.ListarObservacao(paramObservacao);
                    responseObservacao.ThrowWhenFalse();

                    estrutura.Principal.Item.Observacao.Lista = responseObservacao.Model.ToList();
                }

                // Valuation comes last so complements and the final structure are priced together.
                var responseCalculo = serviceEstrutura.CalcularValorEstrutura(estrutura);
                responseCalculo.ThrowWhenFalse();

                return responseCalculo;
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<ItemEstruturaModel>(ex);
            }
        }

        /// <summary>
        /// Turns a filled wizard screen into one or more valued item structures. It validates parts
        /// by size and checks each question's answers with the question service. The wizard service
        /// then turns the chosen answers into item structures.
        /// </summary>
        public ListResponse<ItemEstruturaModel> CriarEstruturasWizard(ProdutoDetalheViewModel model, int codColaborador)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceEstrutura = serviceFactory.CriarVendaHubService();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();
                var servicePergunta = serviceFactory.CriarPerguntaService();
                var serviceWizard = serviceFactory.CriarWizardService();

                var responseProdutoDetalhePrincipal = serviceProdInfo.SelecionarDetalhe(model.CodigoProdutoDetalhe);
                responseProdutoDetalhePrincipal.ThrowWhenFalse();

                var produtoPrincipal = responseProdutoDetalhePrincipal.Model;

                // This list collects the answers to every question, in question order.
                var listaEscolhapai = new List<WizardRespostaEscolhida>();
                // Chosen parts are kept apart from question answers and passed to the wizard
                // service as their own list.
                var listaIdsSabPartes = new List<WizardRespostaEscolhida>();

                // Only positive part codes count; a selection of only zeros skips the block.
                if (model.SelectedPartes != null && model.SelectedPartes.Any(p => p > 0))
                {
                    var respostasEscolhidas = new List<WizardRespostaEscolhida>();

                    foreach (var codParte in model.SelectedPartes.Where(p => p > 0))
                    {
                        var responseProdutoDetalheParte = serviceProdInfo.SelecionarDetalhe(codParte);
                        responseProdutoDetalheParte.ThrowWhenFalse();

                        var produtoParte = responseProdutoDetalheParte.Model;

                        if (produtoPrincipal.CodigoTamanho != produtoParte.CodigoTamanho)
                        {
                            throw new RuleValidationException(String.Format("O tamanho da parte selecionada ({0}) é diferente da principal ({1}).", produtoParte.NomeExtendido, produtoPrincipal.NomeExtendido));
                        }

                        // A part is recorded as a ProdutoPrincipal answer with quantity 0 and the
                        // part's own sale price as its unit value.
                        var parte = new WizardRespostaEscolhida
                        {
                            TipoResposta = WizardTiposRespostas.ProdutoPrincipal,
                            CodigoProdutoDetalhe = produtoParte.Codigo,
                            Descricao = produtoParte.Nome,
                            Quantidade = default(decimal),
                            ValorUnitario = produtoParte.PrecoVenda
                        };

                        respostasEscolhidas.Add(parte);
                    }

                    // The count check means nothing is added when no part was collected.
                    if (respostasEscolhidas.Count > 0)
                    {
                        listaIdsSabPartes.AddRange(respostasEscolhidas);
                    }
                }

                // A null Perguntas list is treated as empty, so a wizard with only parts still
                // reaches the wizard service.
                foreach (var respostaPergunta in model.Perguntas ?? new List<WizardPerguntaViewModel>())
                {
                    var respostasEscolhidas = new List<WizardRespostaEscolhida>();

                    var responsePergunta = servicePergunta.SelecionarPergunta(respostaPergunta.CodigoPergunta);
                    responsePergunta.ThrowWhenFalse();

                    var pergunta = responsePergunta.Model;

                    var opcoesEscolhidas = new List<WizardOpcaoEscolhidaViewModel>();

                    if (respostaPergunta.OpcoesEscolhidas != null)
                    {
                        // Keeps options with a positive code and either no quantity or a positive
                        // quantity. For example, code 0 or quantity 0 is dropped, while a null
                        // quantity is kept.
                        opcoesEscolhidas = respostaPergunta.OpcoesEscolhidas
                            .Where(r => r.CodigoOpcao > 0 && (r.Quantidade == null || r.Quantidade > default(decimal)))
                            .ToList();
                    }

                    // Each option is reloaded from the service, so descriptions and prices come
                    // from stored data rather than from the screen.
                    foreach (var opEscolhida in opcoesEscolhidas)
                    {
                        var responseOpcao = servicePergunta.SelecionarOpcao(opEscolhida.CodigoOpcao);
                        responseOpcao.ThrowWhenFalse();

                        var opcao = responseOpcao.Model;

                        // Every answer takes its type from the question, not from the option.
                        var escolha = new WizardRespostaEscolhida
                        {
                            TipoResposta = pergunta.TipoResposta,
                            CodigoOpcao = opcao.Codigo,
                            CodigoProdutoDetalhe = opcao.CodigoProdutoDetalhe,
                            Descricao = opcao.RespostaDescricao,
                            ObservacaoCupom = opcao.ObservacaoCupom,
                        };

                        // Only product-type answers carry quantity and price; other answer types
                        // keep the defaults.
                        if (escolha.TipoResposta == WizardTiposRespostas.ProdutoComplemento
                            || escolha.TipoResposta == WizardTiposRespostas.ProdutoPrincipal
                        )
                        {
                            // A missing quantity counts as 1, and a missing option price as 0.
                            escolha.Quantidade = opEscolhida.Quantidade ?? 1;
                            escolha.ValorUnitario = opcao.PrecoVenda ?? default(decimal);
                        }

                        respostasEscolhidas.Add(escolha);
                    }

                    // Validation runs even when no option was chosen, so the question service can
                    // enforce minimum answers.
                    var responseValidaEspecial = servicePergunta.ValidarPergunta(pergunta.Codigo, respostasEscolhidas);
                    responseValidaEspecial.ThrowWhenFalse();

                    // A successful call whose Model is false means the answers broke the
                    // question's rules.
                    if (responseValidaEspecial.Model == false)
                    {
                        // The message is the question description followed by the service errors
                        // joined with "<br />". For example: "Size: msg1<br />msg2".
                        throw new RuleValidationException(string.Format("{0}: {1}", pergunta.Descricao, string.Join("<br />", responseValidaEspecial.ErrorMessages)));
                    }

                    listaEscolhapai.AddRange(respostasEscolhidas);
                }

                // The wizard service combines the main detail, the question answers and the parts
                // into one choice set.
                var responseMontaEscolha = serviceWizard.CriarListaEscolhas(produtoPrincipal.Codigo, listaEscolhapai, listaIdsSabPartes);
                responseMontaEscolha.ThrowWhenFalse();

                // Quantity is fixed at 1; the structures are built for a single unit.
                var param = new FormatacaoRespostaParam
                {
                    Escolha = responseMontaEscolha.Model,
                    CodigoColaborador = codColaborador,
                    Origem = PedidoOrigens.PDVScreenPreparos,
                    Quantidade = 1
                };

                var responseWizardItens = serviceWizard.FormatarRespostasParaInsercao(param);
                responseWizardItens.ThrowWhenFalse();

                var estruturasWizard = new List<ItemEstruturaModel>();

                // Each structure is valued separately, and the results keep the order returned by
                // FormatarRespostasParaInsercao.
                foreach (var estrutura in responseWizardItens.Model)
                {
                    var responseValorEstrutura = serviceEstrutura.CalcularValorEstrutura(estrutura);
                    responseValorEstrutura.ThrowWhenFalse();

                    estruturasWizard.Add(responseValorEstrutura.Model);
                }

                return new ListResponse<ItemEstruturaModel>(estruturasWizard);
            }
            catch (Exception e)
            {
                return new ListResponse<ItemEstruturaModel>(e);
            }

        }

        /// <summary>
        /// Builds the edit screen for an existing group: available complements merged with those
        /// already on the item, available observations, and the current selections, tagged with the
        /// caller's list codes and origin.
        /// </summary>
        public SingleResponse<ItemPedidoViewModels> CriarItemView(ItemGrupoModel grupo, int cod, int? codPai, string origem)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceProduto = serviceFactory.CriarProdutoHubService();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();

                // Stays null when the item's quantity is zero or less, so no available complements
                // are listed for it.
                ListResponse<ProdutoDetalheVendaViewModel> responseCompleme = null;

                var idProd = grupo.Item.CodigoProdutoDetalhe;

                var responseProduto = serviceProdInfo.SelecionarDetalhe(idProd);
                responseProduto.ThrowWhenFalse();

                var produto = responseProduto.Model;

                if (produto == null)
                {
                    throw new DBKeyNotFoundException(idProd.ToString());
                }

                // Only an item with a positive quantity loads the complement options for its
                // product detail.
                if (grupo.Item.Quantidade > decimal.Zero)
                {
                    responseCompleme = serviceProdInfo.ListarComplementos(idProd);
                    responseCompleme.ThrowWhenFalse();
                }

                // Starts empty so the merge below always has a list to work on.
                var TodasOpcoesComplemento = new List<ProdutoViewModel>();

                if (responseCompleme != null)
                {
                    TodasOpcoesComplemento = responseCompleme.Model
                        .Select(c => new ProdutoViewModel { Codigo = c.Codigo, Descricao = c.Nome, Valor = c.PrecoVenda })
                        .ToList();
                }

                if (TodasOpcoesComplemento == null)
                {
                    TodasOpcoesComplemento = new List<ProdutoViewModel>();
                }

                var added = new List<ProdutoViewModel>();

                // Each complement already on the item is both recorded as selected and merged into
                // the options list.
                foreach (var comple in grupo.Complementos)
                {
                    var compleVM = new ProdutoViewModel
                    {
                        Codigo = comple.Content.CodigoProdutoDetalhe,
                        Descricao = comple.Content.NomeProduto,
                        Valor = comple.Content.ValorUnitario.GetValueOrDefault(),
                        Qtd = comple.Content.Quantidade,
                    };

                    added.Add(compleVM);

                    // Merging by product detail code: a matching option is replaced in place,
                    // keeping its position, with the item's own quantity and price. For example,
                    // options [A, B, C] with existing B becomes [A, B', C].
                    int index = TodasOpcoesComplemento.FindIndex(r => r.Codigo == compleVM.Codigo);

                    if (index >= 0)
                    {
                        TodasOpcoesComplemento.RemoveAt(index);
                        TodasOpcoesComplemento.Insert(index, compleVM);
                    }
                    else
                    {
                        // A complement on the item that is not among the current options is
                        // appended, so it stays visible and editable.
                        TodasOpcoesComplemento.Add(compleVM);
                    }
                }

                // Observations are listed per product detail.
                var responseObervacoes = serviceProdInfo.ListarObservacaoProduto(idProd);
                responseObervacoes.ThrowWhenFalse();

                // SelectedObservacoes carries the keys of the item's listed observations, the same
                // codes AjustarComplementoObsGrupo resolves again on save.
                var model = new ItemPedidoViewModels
                {
                    CodigoItem = cod,
                    CodigoItemPai = codPai,
                    CodigoProdutoDetalhe = grupo.Item.CodigoProdutoDetalhe,
                    NomeExtendido = grupo.Item.NomeProduto,
                    CodigoProdutoTipo = (int)produto.Tipo,
                    CodigoEtiqueta = produto.CodigoCategoria,
                    TodasObservacoes = responseObervacoes.Model.ToList(),
                    TodosComplementos = TodasOpcoesComplemento.ToList(),
                    SelectedObservacoes = grupo.Item.Observacao.Lista.Select(r => r.Chave).ToArray(),
                    ObservacoesAdicionais = grupo.Item.Observacao.Livre,
                };

                // SelectedComplementos stays unset when the item has no complements.
                if (added.Any())
                {
                    model.SelectedComplementos = added.ToArray();
                }

                // The origin string is passed through so the screen can send it back.
                model.Origem = origem;

                return new SingleResponse<ItemPedidoViewModels>(model);
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<ItemPedidoViewModels>(ex);
            }
        }

        /// <summary>
        /// Applies an edit screen to a group: replaces observations and rebuilds the complements
        /// from the selection, carrying over the previous unit price of complements that were
        /// already there. The result is a new group, and the caller decides whether to use it.
        /// </summary>
        public SingleResponse<ItemGrupoModel> AjustarComplementoObsGrupo(ItemPedidoViewModels model, ItemGrupoModel grupo, int codColaborador)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceEstrutura = serviceFactory.CriarVendaHubService();
                var serviceProduto = serviceFactory.CriarProdutoHubService();
                var serviceProdInfo = serviceFactory.CriarProdutoInfoService();

                // The changes below are made on the Clone result, and that object is returned.
                var grupoClone = grupo.Clone();
                grupoClone.Item.Observacao.Livre = model.ObservacoesAdicionais;
                // Observations are replaced, not merged: the list is reset and only the current
                // selection is resolved.
                grupoClone.Item.Observacao.Lista = new List<ItemExibicaoInt32>();

                // Selected codes are resolved to display items through the product-info service.
                if (model.SelectedObservacoes != null && model.SelectedObservacoes.Any())
                {
                    var paramObservacao = new PesquisaObservacaoParam();
                    paramObservacao.CodigosSelecionados = model.SelectedObservacoes;

                    var responseObservacao = serviceProdInfo.ListarObservacao(paramObservacao);
                    responseObservacao.ThrowWhenFalse();

                    grupoClone.Item.Observacao.Lista = responseObservacao.Model.ToList();
                }

                // The old complements are kept in cloneCompleme only to look up previous prices;
                // the group's list is then emptied and rebuilt.
                var cloneCompleme = grupoClone.Complementos.Clone();
                grupoClone.Complementos = new SequenceList32<ItemModel>();

                var selectComple = new List<ProdutoViewModel>();

                if (model.SelectedComplementos != null)
                {
                    // Complements with zero or negative quantity are dropped, which is how a
                    // complement is removed on this screen.
                    selectComple = model.SelectedComplementos.Where(r => r.Qtd > decimal.Zero).ToList();
                }

                foreach (var comple in selectComple)
                {
                    var paramItemComplemento = new CriarItemParam
                    {
                        CodigoColaborador = codColaborador,
                        Tipo = PedidoItemTipos.Complemento,
                        Origem = PedidoOrigens.PDVScreenPreparos,
                        CodigoProdutoDetalhe = comple.Codigo,
                        Nome = comple.Descricao,
                        Quantidade = comple.Qtd,
                    };

                    // Finds the previous complement with the same product detail code, if any.
                    var itemCloneCompleme = cloneCompleme.Where(r => r.Content.CodigoProdutoDetalhe == comple.Codigo).Select(r => r.Content).FirstOrDefault();

                    if (itemCloneCompleme != null)
                    {
                        // Carries the old unit price forward. For example, a complement priced
                        // 2.50 on the item keeps 2.50 even if the catalog price changed, while a
                        // newly added one gets no price here.
                        paramItemComplemento.ValorUnitario = itemCloneCompleme.ValorUnitario;
                    }

                    var responseItemCompleme = serviceEstrutura.CriarItem(paramItemComplemento);
                    responseItemCompleme.ThrowWhenFalse();

                    // Complements are added in the order of the selection.
                    grupoClone.Complementos.Add(responseItemCompleme.Model);

                }

                return new SingleResponse<ItemGrupoModel>(grupoClone);
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<ItemGrupoModel>(ex);
            }
        }

        /// <summary>
        /// Creates a new order, or saves header data (people count, observation, client) on an
        /// existing one, and returns the order code. ResponseExceptions return the failed service
        /// response, while other exceptions are wrapped.
        /// </summary>
        public SingleResponse<int> AdicionarPedido(PedidoRevisaoViewModel model, InfoAmbienteParam param)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceVendaHub = serviceFactory.CriarVendaHubService();
                var serviceContato = serviceFactory.CriarContatoService();

                int codPedido;

                // A non-null Codigo means an existing order; otherwise a new order is created with
                // the screen data.
                if (model.Pedido.Codigo != null)
                {
                    //editando um pedido aberto
                    codPedido = model.Pedido.Codigo.Value;

                    var search = serviceVendaHub.Selecionar(codPedido);
                    search.ThrowWhenFalse();

                    var pedidoModel = search.Model;

                    // People count and observation are overwritten from the screen, even when they
                    // are null.
                    pedidoModel.QuantidadePessoas = model.Pedido.QuantidadePessoas;
                    pedidoModel.Observacao = model.Pedido.Observacao;

                    // A client already linked to the order is kept; the screen's client is used
                    // only when none is set.
                    if (pedidoModel.CodigoContatoCliente == null)
                    {
                        pedidoModel.CodigoContatoCliente = model.Pedido.CodigoContatoCliente;
                    }

                    // AtualizarValores is false, so saving the header does not ask for the order's
                    // values to be recalculated.
                    var paramPedido = new SalvarPedidoParam
                    {
                        Pedido = pedidoModel,
                        AtualizarValores = false
                    };

                    serviceVendaHub.Salvar(paramPedido).ThrowWhenFalse();
                }
                else
                {
                    // New orders get the "M-NV" tag, which AtribuirTag later checks. The
                    // collaborator starts null and is set only when configuration allows.
                    NovoPedidoParam paramPedido = new NovoPedidoParam()
                    {
                        NumeroMesaComanda = model.Pedido.Numero,
                        Tipo = model.Pedido.TipoEnum,
                        Origem = PedidoOrigens.PDVScreenPreparos,
                        Tag = "M-NV",
                        QtdPessoas = model.Pedido.QuantidadePessoas,
                        Observacao = model.Pedido.Observacao,
                        CodigoCliente = model.Pedido.CodigoContatoCliente,
                        PercentualTaxaServico = null,
                        CodigoColaborador = null,
                        MaquinaId = null,
                    };

                    // User and machine always come from the environment parameter.
                    paramPedido.CodigoUsuario = param.CodigoUsuario;
                    paramPedido.MaquinaId = param.MaquinaId;

                    // The order configuration decides whether the current collaborator is assigned
                    // to new orders.
                    var configPedido = ConfiguracaoFlyweight.GetPedidoConfig();

                    if (configPedido.AtribuiUsuarioNovoPedido)
                    {
                        paramPedido.CodigoColaborador = param.CodigoColaborador;
                    }

                    // The service returns the new order code, which becomes the method's result.
                    var responsePedido = serviceVendaHub.Criar(paramPedido);
                    responsePedido.ThrowWhenFalse();

                    codPedido = responsePedido.Model;
                }

                return new SingleResponse<int>(codPedido);
            }
            catch (ResponseException ex)
            {
                // The failed service response inside the exception is turned into a
                // SingleResponse<int>, so its messages reach the caller.
                AppFacade.Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<int>(ex);
            }
        }

        /// <summary>
        /// Adds one item structure to an order through the sales hub service, using the
        /// environment's user and collaborator and the PDVScreenPreparos origin.
        /// </summary>
        public IExecutionResponse AdicionarItem(int codigoPedido, ItemEstruturaModel item, InfoAmbienteParam param)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceVendaHub = serviceFactory.CriarVendaHubService();

                // InserirMensagemNotificacao and AtribuiPrecoTamanho are set on every item added
                // from this screen.
                var paramItem = new NovoItemParam
                {
                    InserirMensagemNotificacao = true,
                    Origem = PedidoOrigens.PDVScreenPreparos,
                    OrigemOperacao = OrigemOperacao.HubPDV,
                    CodigoUsuario = param.CodigoUsuario,
                    CodigoColaborador = param.CodigoColaborador,
                    AtribuiPrecoTamanho = true,
                };

                // The item structure is passed as built and valued by the Criar* methods above.
                serviceVendaHub.AdicionarItem(codigoPedido, paramItem, item).ThrowWhenFalse();

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                // As in AdicionarPedido, the embedded service response is turned into the returned
                // response.
                AppFacade.Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new SingleResponse<int>(ex);
            }
        }

        /// <summary>
        /// Marks an order with "M-P2" unless its current tag is "M-NV". For example, an order
        /// tagged "M-NV" or "M-P2" is left unchanged by the service call, while any other tag, or
        /// none, gets "M-P2".
        /// </summary>
        public IExecutionResponse AtribuirTag(int codigoPedido)
        {
            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceVendaHub = serviceFactory.CriarVendaHubService();

                // A null tag means no service call is made.
                string tag = null;

                var responsePedidoModel = serviceVendaHub.Selecionar(codigoPedido);
                responsePedidoModel.ThrowWhenFalse();

                // The comparison is exact and case-sensitive, and a null tag counts as different
                // from "M-NV".
                if (responsePedidoModel.Model.Tag != "M-NV")
                {
                    tag = "M-P2";
                }

                // The tag service is called only when a new tag was chosen.
                if (tag != null)
                {
                    serviceVendaHub.AtribuirTag(codigoPedido, tag).ThrowWhenFalse();
                }

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Copies one order item into another order as a single unit, after checking that the
        /// destination order can be edited.
        /// </summary>
        public IExecutionResponse CopiarItem(int codItemPedido, int codPedidoDestino, InfoAmbienteParam param)
        {
            // The copy quantity is fixed at 1 regardless of the source item's quantity.
            int qtd = 1;

            try
            {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var serviceVendaHub = serviceFactory.CriarVendaHubService();

                // The destination is checked both for delivery rules and for being in the middle
                // of closing.
                var paramVal = new ValidacaoEdicaoParam
                {
                    ValidarDelivery = true,
                    ValidarPedidoEmFechamento = true
                };

                // Validation runs first, so a failed check stops the method before anything is
                // copied.
                serviceVendaHub.ValidarEdicao(codPedidoDestino, paramVal).ThrowWhenFalse();

                // The copy carries the environment's user and collaborator, the hub PDV operation
                // origin and the new quantity.
                var param2 = new CopiarItemParam
                {
                    CodigoColaborador = param.CodigoColaborador,
                    CodigoUsuario = param.CodigoUsuario,
                    CodigoPedidoDestino = codPedidoDestino,
                    OrigemOperacao = OrigemOperacao.HubPDV,
                    Origem = PedidoOrigens.PDVScreenPreparos,
                    NovaQuantidade = qtd
                };

                // The copy is made by the service from the source item code.
                serviceVendaHub.CopiarItem(codItemPedido, param2).ThrowWhenFalse();

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }
    }
}
