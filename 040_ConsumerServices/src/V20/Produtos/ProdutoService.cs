/*
 * Reads and saves product records through the repositories on Options.Unit: combo items and their
 * options, links between product details and complement products, selection lists of details
 * filtered by type, platform and state, and the product, detail, technical sheet and stock data.
 * Most public methods catch everything, log through Logger when it is set, and return a response
 * object: a ResponseException gives back the response it carries, and any other exception is
 * wrapped in an error response of the method's own type. Private helpers throw instead and leave
 * that conversion to their public caller. Deletion is mostly soft: details and combo rows get a
 * DATADELETE timestamp, and products are marked discontinued.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Common.Db;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Db;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.Services.V20.Configuracoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;

namespace Consumer.Services.V20.Produtos
{
    /// <summary>
    /// Every repository comes from Options.Unit. Logger is always called with the null-conditional
    /// operator, so the service runs without a logger; nothing is logged in that case.
    /// </summary>
    public class ProdutoService : ServiceUnit, IProdutoService
    {
        #region Combos

        /// <summary>
        /// Creates or loads one COMBOITEM, copies the DTO onto it, stamps it, validates it and
        /// persists it. It returns the key, which SalvarCombo passes on as the parent of the item's
        /// options. A Codigo of 0 means a new item bound to codProdutoDetalhe. Any other value must
        /// match a stored row, or DBKeyNotFoundException is thrown for the caller to convert.
        /// </summary>
        private int SalvarComboItemInternal(int codProdutoDetalhe, ComboItemDto param, DateTime momento)
        {
            COMBOITEM item;
            // The DTO key alone decides between insert and update. There is no separate "new"
            // flag.
            if (param.Codigo == 0)
            {
                // A new item gets only its parent detail and DATAINSERT here. Every other column
                // comes from the mapper below.
                item = new COMBOITEM
                {
                    CODIGOPRODUTODETALHE = codProdutoDetalhe,
                    DATAINSERT = momento
                };
            }
            else
            {
                // Looks the item up by primary key. A stale or foreign key ends in the exception
                // below, not in a silent insert.
                item = Options.Unit.ComboItem.Find(param.Codigo);
                if (item == null)
                {
                    throw new DBKeyNotFoundException(param.Codigo.ToString());
                }
                // Only existing items get DATAUPDATE. New ones keep just DATAINSERT, and both come
                // from the same momento.
                item.DATAUPDATE = momento;
            }

            // The mapper runs after creation or loading, so the DTO values are copied over
            // whatever the entity held. The timestamps set above stay unless the mapper writes
            // those columns.
            MapperCombo.Map(param, item);

            // When Excluido is set, the shared momento marks the item deleted. When it is not set,
            // this method leaves any existing DATADELETE as it is. The option path below clears it
            // instead.
            if (param.Excluido)
            {
                item.DATADELETE = momento;
            }

            //VALIDACAO GERAL
            item.GetValidationResponse().ThrowWhenFalse();

            // For a new entity CODIGO is still 0 at this point, so the branch inserts and keeps
            // the key returned by Add. Example: a new item gets 57 from Add, the method returns
            // 57, and its options are saved under 57.
            int codigo = item.CODIGO;
            if (item.CODIGO == 0)
            {
                codigo = Options.Unit.ComboItem.Add(item);
            }
            else
            { 
                // The result of Modify is not checked. The loaded key is returned unchanged.
                Options.Unit.ComboItem.Modify(item);
            }
            return codigo;
        }

        /// <summary>
        /// Saves one combo option. An option is found by the pair of CODIGOCOMBOITEM and
        /// CODIGOPRODUTODETALHE from the DTO, not by a key of its own. When the DTO has no
        /// CodigoComboItem, a new row is built under codComboItem, the parent key
        /// SalvarComboItemInternal has just returned. Otherwise the pair must match a stored row,
        /// or DBKeyNotFoundException is raised with the combo item key.
        /// </summary>
        private void SalvarComboItemoOpcaoInternal(int codComboItem, ComboItemOpcaoDto param, DateTime momento)
        {
            COMBOITEMOPCAO opcao;
            // Starts false and becomes true only on the new-row path. Further down it chooses Add
            // over Modify.
            bool isEdicao = false;
            // A null CodigoComboItem is the sign of a new option. A value means the option should
            // already exist under that item.
            if (!param.CodigoComboItem.HasValue)
            {
                isEdicao = true;
                opcao = new COMBOITEMOPCAO
                {
                    CODIGOCOMBOITEM = codComboItem,
                    DATAINSERT = momento
                };
            }
            else
            {
                // Both parts of the filter come from the DTO. The lookup therefore ignores
                // codComboItem and searches where the DTO says the option lives.
                var args = new EFFilterParam<COMBOITEMOPCAO>();
                args.Filter = r => r.CODIGOCOMBOITEM == param.CodigoComboItem
                            && r.CODIGOPRODUTODETALHE == param.CodigoProdutoDetalhe;
                // FindFirst gives the first matching row or null, and null leads to the exception
                // below.
                opcao = Options.Unit.ComboItemOpcao.FindFirst(args);
                if (opcao == null)
                {
                    throw new DBKeyNotFoundException(param.CodigoComboItem.ToString());
                }
                opcao.DATAUPDATE = momento;
            }

            MapperCombo.Map(param, opcao);

            // Excluido works as a toggle. An option that is already deleted keeps its first
            // DATADELETE, and saving with the flag cleared restores the option. Example: deleted
            // at 10:00 and saved again at 11:00 with Excluido set, it still shows 10:00. Saved
            // with Excluido false, the timestamp becomes null.
            if (param.Excluido)
            {
                if (opcao.DATADELETE == null)
                {
                    opcao.DATADELETE = momento;
                }
            }
            else
            {
                // Clearing DATADELETE is what restores a soft-deleted option. Without this line a
                // deleted option could never come back through this method.
                opcao.DATADELETE = null;
            }

            //VALIDACAO GERAL
            opcao.GetValidationResponse().ThrowWhenFalse();

            // New options are added and loaded ones modified. Nothing is returned because no
            // caller needs an option key.
            if (isEdicao)
            {
                Options.Unit.ComboItemOpcao.Add(opcao);
            }
            else
            {
                Options.Unit.ComboItemOpcao.Modify(opcao);
            }
        }

        /// <summary>
        /// Saves every combo in param.Combos in order. Each item is saved first, then its options
        /// under the key that save returned, so the options of a new item attach to the key just
        /// inserted. All rows written in one call share one momento, so their insert, update and
        /// delete stamps are equal. The first exception ends the loop and becomes the returned
        /// response.
        /// </summary>
        public IExecutionResponse SalvarCombo(int codProdutoDetalhe, SalvarComboParam param)
        {
            try
            {
                // An explicit param.Momento wins. Otherwise the database server clock is read once
                // here and used for every row in the call.
                DateTime momento = param.Momento ?? Options.Unit.Db.ObterDataHoraServidor();

                // Items must be saved before their options, because new options need the item key
                // returned by the item save.
                foreach (var combo in param.Combos)
                {
                    var codigoComboItem = SalvarComboItemInternal(codProdutoDetalhe, combo.Item, momento);
                    foreach (var opcao in combo.Opcoes)
                    {
                        SalvarComboItemoOpcaoInternal(codigoComboItem, opcao, momento);
                    }
                }

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a ready response. It is logged with
                // WriteResponse and returned as it is.
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Any other failure, including DBKeyNotFoundException from the helpers if it is
                // not a ResponseException, is wrapped in a generic error ExecutionResponse.
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Returns the combos of one detail. All COMBOITEM rows of the detail are read in key
        /// order, then a second query fetches the options of each item, so N items cost 1 + N
        /// queries. Neither filter tests DATADELETE, so soft-deleted items and options are returned
        /// too, and callers see them through the mapped DTOs.
        /// </summary>
        public ListResponse<ComposicaoComboDto> SelecionarCombos(int codProdutoDetalhe)
        {
            // Created once and reused for every item. Its Filter is replaced before each option
            // query runs.
            EFSelectParam<COMBOITEMOPCAO> pdOpcoes = new EFSelectParam<COMBOITEMOPCAO>();
            try
            {
                var lista = new List<ComposicaoComboDto>();

                var pd = new EFSelectParam<COMBOITEM>();
                pd.Filter = r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe;
                // Ordering by CODIGO returns items in key order, which is the order of insertion
                // when keys increase.
                pd.Order = r => r.OrderBy(s => s.CODIGO);
                foreach (var item in Options.Unit.ComboItem.Select(pd))
                {
                    var combo = new ComposicaoComboDto();
                    combo.Item = MapperCombo.Map(item);

                    combo.Opcoes = new List<ComboItemOpcaoDto>();
                    // The lambda captures the foreach variable. C# gives each iteration its own
                    // variable, so each query filters on that iteration's item.
                    pdOpcoes.Filter = r => r.CODIGOCOMBOITEM == item.CODIGO;
                    foreach (var opcao in Options.Unit.ComboItemOpcao.Select(pdOpcoes))
                    {
                        var opcaoEntity = MapperCombo.Map(opcao);
                        combo.Opcoes.Add(opcaoEntity);
                    }

                    lista.Add(combo);
                }

                return new ListResponse<ComposicaoComboDto>(lista);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ComposicaoComboDto>(ex);
            }
        }

        #endregion
        #region Complementos
        
        /// <summary>
        /// Makes the set of product details linked to the complement codProdutoDetalhe equal to
        /// produtosVincular. Each listed product gets a PRODUTODETALHECOMPLEMENTO row, with the
        /// product in CODIGOPRODUTODETALHE and the complement in CODIGOPRODUTODETALHECOMPLEMENTO;
        /// an existing row is reused. Afterwards, every row of this complement whose key was
        /// neither kept nor created is removed. Example: stored links to 3 and 5, input [5, 8]: 5
        /// is kept, 8 is inserted, 3 is removed. An empty list removes all links.
        /// </summary>
        public IExecutionResponse VincularProdutos(int codProdutoDetalhe, List<int> produtosVincular)
        {
            try
            {
                // Collects the keys of the link rows that must survive the removal pass below.
                // These are rows that already existed and rows just inserted.
                List<int> listaVinculos = new List<int>();

                foreach (var codProdutoParaVincular in produtosVincular)
                {
                    // The product is passed first and the complement second, the same column order
                    // used to build the new row below.
                    var regExistente = Options.Unit.ProdutoDetalheComplemento.Selecionar(codProdutoParaVincular, codProdutoDetalhe);
                    // An existing link is kept as it is. Only its key is recorded, so no duplicate
                    // row is inserted.
                    if (regExistente != null)
                    {
                        listaVinculos.Add(regExistente.CODIGO);
                        continue;
                    }

                    var rDetalheComplemento = new PRODUTODETALHECOMPLEMENTO();
                    rDetalheComplemento.CODIGOPRODUTODETALHE = codProdutoParaVincular;
                    rDetalheComplemento.CODIGOPRODUTODETALHECOMPLEMENTO = codProdutoDetalhe;

                    // Validacao Geral
                    rDetalheComplemento.GetValidationResponse().ThrowWhenFalse();

                    // Add returns the new row key. Recording it stops the removal pass from
                    // deleting the row just inserted.
                    int codigoInserido = Options.Unit.ProdutoDetalheComplemento.Add(rDetalheComplemento);
                    listaVinculos.Add(codigoInserido);
                }

                // Lists every link of this complement, whatever the product. These are the
                // candidates for removal.
                var vinculosExcluir = Options.Unit.ProdutoDetalheComplemento.Listar(null, codProdutoDetalhe);

                foreach (var vinculo in vinculosExcluir)
                {
                    // Any link not in the kept list is removed by key with Remove. This is a row
                    // removal, not a DATADELETE stamp.
                    if (!listaVinculos.Contains(vinculo.CODIGO))
                        Options.Unit.ProdutoDetalheComplemento.Remove(vinculo.CODIGO);
                }

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                // A ResponseException is logged as an exception here and its response is turned
                // into an ExecutionResponse.
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Mirror of VincularProdutos with the roles swapped. The product codProdutoDetalhe stays
        /// fixed, and the set of complements linked to it becomes complementosVincular. Links whose
        /// complement is absent from the list are removed, and an empty list removes every
        /// complement of the product.
        /// </summary>
        public IExecutionResponse VincularComplementos(int codProdutoDetalhe, List<int> complementosVincular)
        {
            try
            {
                List<int> listaVinculos = new List<int>();

                foreach (var codComplemento in complementosVincular)
                {
                    // The product is passed first and the complement second, as in
                    // VincularProdutos. Only which argument comes from the loop changes.
                    var regExistente = Options.Unit.ProdutoDetalheComplemento.Selecionar(codProdutoDetalhe, codComplemento);
                    if (regExistente != null)
                    {
                        listaVinculos.Add(regExistente.CODIGO);
                        continue;
                    }

                    var rDetalheComplemento = new PRODUTODETALHECOMPLEMENTO();
                    rDetalheComplemento.CODIGOPRODUTODETALHE = codProdutoDetalhe;
                    rDetalheComplemento.CODIGOPRODUTODETALHECOMPLEMENTO = codComplemento;

                    // Validacao Geral
                    rDetalheComplemento.GetValidationResponse().ThrowWhenFalse();

                    int codigoInserido = Options.Unit.ProdutoDetalheComplemento.Add(rDetalheComplemento);
                    listaVinculos.Add(codigoInserido);
                }

                // Lists every link in which this product is the owner. These are the candidates
                // for removal.
                var vinculosExcluir = Options.Unit.ProdutoDetalheComplemento.Listar(codProdutoDetalhe, null);

                foreach (var vinculo in vinculosExcluir)
                {
                    if (!listaVinculos.Contains(vinculo.CODIGO))
                        Options.Unit.ProdutoDetalheComplemento.Remove(vinculo.CODIGO);
                }

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        #region Retorna Produtos Detalhe
        /// <summary>
        /// Lists the product details that can receive complements. A detail qualifies when it is
        /// not deleted, its product is not discontinued, and it is either a simple product or a
        /// personalized one whose size row is not deleted. Rows are sorted by category description,
        /// then product name, and the product, size and category navigations are requested as
        /// includes.
        /// </summary>
        public Consumer.CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels.ProdutoDetalheSelectViewModel> RetornaProdutosDetalheParaAtribuirEmComplemento()
        {
            try
            {
                // Label placed before the detail code in the display name of sized details, so
                // details sharing a name can be told apart.
                string descri_CodProdutoDetalhe = "Cód.";

                List<ProdutoDetalheSelectViewModel> retornoViewModelLsitaProdutosDetalhe = new List<ProdutoDetalheSelectViewModel>();

                var pd = new EFSelectParam<PRODUTODETALHE>();
                // Simple products pass without any check on PRODUTOTAMANHO. The size deletion
                // check applies only to the Personalizado branch.
                pd.Filter = r => r.DATADELETE == null &&
                                 r.PRODUTOS.DESCONTINUADO == "N" &&
                         (r.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Simples ||
                        (r.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Personalizado &&
                            r.PRODUTOTAMANHO.DATADELETE == null));
                pd.Order = r => r.OrderBy(s => s.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(x => x.PRODUTOS.NOME);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOS);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOTAMANHO);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOS.ETIQUETAS);

                foreach (var itemProdutoDetalhe in Options.Unit.ProdutoDetalhe.Select(pd))
                {
                    ProdutoDetalheSelectViewModel rItemProdutoDetalhe = new ProdutoDetalheSelectViewModel();
                    rItemProdutoDetalhe.NomeCategoriaProduto = itemProdutoDetalhe.PRODUTOS.ETIQUETAS.DESCRICAO;

                    // A detail without a size shows the plain product name. A sized one joins the
                    // personalized description, product name, size description and the code
                    // suffix. Example: "Meia", "Pizza", "Grande" and code 42 give "Meia Pizza
                    // Grande (Cód. 42)".
                    rItemProdutoDetalhe.NomeProduto = itemProdutoDetalhe.CODIGOPRODUTOTAMANHO == null ?
                        itemProdutoDetalhe.PRODUTOS.NOME : itemProdutoDetalhe.PRODUTOTAMANHO.PRODUTOPERSONALIZADO.DESCRICAO + " " + itemProdutoDetalhe.PRODUTOS.NOME + " " + itemProdutoDetalhe.PRODUTOTAMANHO.DESCRICAO + " (" + descri_CodProdutoDetalhe + " " + itemProdutoDetalhe.CODIGO + ")";

                    rItemProdutoDetalhe.CodigoCategoriaProduto = itemProdutoDetalhe.PRODUTOS.CODIGOETIQUETA;
                    rItemProdutoDetalhe.CodigoProdutoDetalhe = itemProdutoDetalhe.CODIGO;

                    retornoViewModelLsitaProdutosDetalhe.Add(rItemProdutoDetalhe);
                }
                return new ListResponse<ProdutoDetalheSelectViewModel>(retornoViewModelLsitaProdutosDetalhe);
            }

            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToListResponse<ProdutoDetalheSelectViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheSelectViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists the details that can be offered as complements: not deleted, product not
        /// discontinued, and of type Complemento. They are sorted by category and name. Complements
        /// are named by product name alone, with no size composition, and Valor carries the
        /// detail's sale price.
        /// </summary>
        public Consumer.CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels.ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoParaAtribuirEmProduto()
        {
            try
            {
                List<ProdutoDetalheSelectViewModel> retornoViewModelLsitaProdutosDetalheComplemento = new List<ProdutoDetalheSelectViewModel>();
                ProdutoDetalheSelectViewModel rProdutoDetalheViewModel;

                var pd = new EFSelectParam<PRODUTODETALHE>();
                pd.Filter = r => r.DATADELETE == null &&
                                 r.PRODUTOS.DESCONTINUADO == "N" &&
                                 r.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Complemento;
                pd.Order = r => r.OrderBy(s => s.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(x => x.PRODUTOS.NOME);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOS);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOS.ETIQUETAS);

                foreach (var itemProdutoDetalhe in Options.Unit.ProdutoDetalhe.Select(pd))
                {
                    rProdutoDetalheViewModel = new ProdutoDetalheSelectViewModel()
                    {
                        NomeCategoriaProduto = itemProdutoDetalhe.PRODUTOS.ETIQUETAS.DESCRICAO,
                        NomeProduto = itemProdutoDetalhe.PRODUTOS.NOME,
                        CodigoCategoriaProduto = itemProdutoDetalhe.PRODUTOS.CODIGOETIQUETA,
                        CodigoProdutoDetalhe = itemProdutoDetalhe.CODIGO,
                        Valor = itemProdutoDetalhe.PRECOVENDA
                    };

                    retornoViewModelLsitaProdutosDetalheComplemento.Add(rProdutoDetalheViewModel);
                }
                return new ListResponse<ProdutoDetalheSelectViewModel>(retornoViewModelLsitaProdutosDetalheComplemento);
            }

            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToListResponse<ProdutoDetalheSelectViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheSelectViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists details whose product type is in param.Tipos, optionally narrowed to unpaused
        /// details and to one sale platform. The conversion runs outside the try block, so a null
        /// param or a null Tipos throws to the caller instead of becoming an error response.
        /// </summary>
        public ListResponse<ProdutoDetalheSelectViewModel> ListarPorTipoProduto(PesquisaListaTipoProdutoParam param)
        {
            // The types become int? so that Contains compares values of the same type as the
            // nullable CODIGOPRODUTOTIPO inside the query expression.
            var tipos = Array.ConvertAll(param.Tipos.ToArray(), value => (int?)value).ToList();
            try
            {
                var pd = new EFSelectParam<PRODUTODETALHE>();
                // Base rule: the detail is not deleted, its product is not discontinued, its
                // category is not deleted, and its type is listed. An empty Tipos list matches
                // nothing and gives an empty list.
                pd.Filter = r => r.DATADELETE == null &&
                                 r.PRODUTOS.DESCONTINUADO == "N" &&
                                 r.PRODUTOS.ETIQUETAS.DATADELETE == null &&
                                 tipos.Contains(r.PRODUTOS.CODIGOPRODUTOTIPO);
                
                if (param.SomenteAtivos)
                {
                    // And combines the two expressions, so the pause test is added to the base
                    // filter, not put in its place.
                    pd.Filter = pd.Filter.And(r => r.DATAPAUSADO == null); 
                }

                // Each platform case requires that platform's boolean column to be true. Any value
                // outside these four cases adds no platform filter.
                switch (param.Plataforma)
                {
                    case PlataformaVendaProdutos.Desktop:
                        pd.Filter = pd.Filter.And(r => r.DESKTOP);
                        break;
                    case PlataformaVendaProdutos.ComandaMobile:
                        pd.Filter = pd.Filter.And(r => r.COMANDAMOBILE);
                        break;
                    case PlataformaVendaProdutos.CardapioDigital:
                        pd.Filter = pd.Filter.And(r => r.CARDAPIODIGITAL);
                        break;
                    case PlataformaVendaProdutos.MeldaNia:
                        pd.Filter = pd.Filter.And(r => r.MELDANIA);
                        break;
                }
                // Sorted by category description, then product name, the same order as the other
                // selection lists.
                pd.Order = r => r.OrderBy(s => s.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(x => x.PRODUTOS.NOME);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOS);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOS.ETIQUETAS);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOS.UNIDADECOMERCIALIZACAO1);
                pd.SelectOptions.Includes.Add(r => r.PRODUTOTAMANHO);

                // Personalizable products show NomeExtendidoTamanho as NomeProduto, and the others
                // show the plain name. NomeSimplesProduto always keeps the plain name. Tamanho is
                // null when the detail has no size row, because of the null-conditional access.
                var produtosDetalheListaResponse = new ListResponse<ProdutoDetalheSelectViewModel>(Options.Unit.ProdutoDetalhe.Select(pd)
                                            .Select(item => new ProdutoDetalheSelectViewModel()
                                            {
                                                NomeCategoriaProduto = item.PRODUTOS.ETIQUETAS.DESCRICAO,
                                                NomeProduto = item.PRODUTOS.PERSONALIZAVEL ? item.NomeExtendidoTamanho : item.PRODUTOS.NOME,
                                                NomeSimplesProduto = item.PRODUTOS.NOME,
                                                CodigoCategoriaProduto = item.PRODUTOS.CODIGOETIQUETA,
                                                CodigoProdutoDetalhe = item.CODIGO,
                                                Valor = item.PRECOVENDA,
                                                UnidadeComercializacao = item.PRODUTOS.UNIDADECOMERCIALIZACAO1.SIGLA,
                                                PrecoCusto = item.PRECOCUSTO,
                                                NomeProdutoExtendido = item.NomeExtendidoTamanho,
                                                Tipo = item?.TipoProdutoPersonalizado,
                                                Tamanho = item?.PRODUTOTAMANHO?.DESCRICAO,
                                                Descricao = item.PRODUTOS.DESCRICAO
                                            })
                                        .ToList());

                return produtosDetalheListaResponse;
                
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToListResponse<ProdutoDetalheSelectViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheSelectViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists the product details linked to one complement, read from the link table's side. The
        /// linked detail must not be deleted, its size must not be deleted, and its product must
        /// not be discontinued and must be simple or personalized. Rows are sorted by the linked
        /// product's category and name.
        /// </summary>
        public Consumer.CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels.ProdutoDetalheSelectViewModel> RetornaProdutosDetalheAtribuidosEmComplemento(int codProdutoDetalheComplemento)
        {
            try
            {
                List<ProdutoDetalheSelectViewModel> retornoViewModelLsitaProdutosDetalhe = new List<ProdutoDetalheSelectViewModel>();
                ProdutoDetalheSelectViewModel rItemProdutoDetalhe;

                var pd = new EFSelectParam<PRODUTODETALHECOMPLEMENTO>();
                pd.Filter = r => r.CODIGOPRODUTODETALHECOMPLEMENTO == codProdutoDetalheComplemento &&
                                 r.PRODUTODETALHE.DATADELETE == null &&
                                 r.PRODUTODETALHE.PRODUTOTAMANHO.DATADELETE == null &&
                                 r.PRODUTODETALHE.PRODUTOS.DESCONTINUADO == "N" &&
                                 (r.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Simples ||
                                  r.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Personalizado);
                pd.Order = r => r.OrderBy(s => s.PRODUTODETALHE.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(x => x.PRODUTODETALHE.PRODUTOS.NOME);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE.PRODUTOS);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE.PRODUTOTAMANHO);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE.PRODUTOS.ETIQUETAS);

                foreach (var itemProdutoDetalheComplemento in Options.Unit.ProdutoDetalheComplemento.Select(pd))
                {
                    rItemProdutoDetalhe = new ProdutoDetalheSelectViewModel();
                    rItemProdutoDetalhe.NomeCategoriaProduto = itemProdutoDetalheComplemento.PRODUTODETALHE.PRODUTOS.ETIQUETAS.DESCRICAO;

                    // Same name composition as RetornaProdutosDetalheParaAtribuirEmComplemento,
                    // but without the "(Cód. …)" suffix.
                    rItemProdutoDetalhe.NomeProduto = itemProdutoDetalheComplemento.PRODUTODETALHE.CODIGOPRODUTOTAMANHO == null ?
                        itemProdutoDetalheComplemento.PRODUTODETALHE.PRODUTOS.NOME : itemProdutoDetalheComplemento.PRODUTODETALHE.PRODUTOTAMANHO.PRODUTOPERSONALIZADO.DESCRICAO + " " + itemProdutoDetalheComplemento.PRODUTODETALHE.PRODUTOS.NOME + " " + itemProdutoDetalheComplemento.PRODUTODETALHE.PRODUTOTAMANHO.DESCRICAO;

                    rItemProdutoDetalhe.CodigoCategoriaProduto = itemProdutoDetalheComplemento.PRODUTODETALHE.PRODUTOS.CODIGOETIQUETA;
                    rItemProdutoDetalhe.CodigoProdutoDetalhe = itemProdutoDetalheComplemento.PRODUTODETALHE.CODIGO;

                    retornoViewModelLsitaProdutosDetalhe.Add(rItemProdutoDetalhe);
                }
                return new ListResponse<ProdutoDetalheSelectViewModel>(retornoViewModelLsitaProdutosDetalhe);
            }

            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToListResponse<ProdutoDetalheSelectViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheSelectViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists the complements linked to one product detail. Each complement must be active (not
        /// deleted and not paused), its product not discontinued, and of type Complemento.
        /// CodigoProdutoDetalhe always holds the complement's detail key, not the owner's key.
        /// </summary>
        public Consumer.CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels.ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoAtribuidosEmProduto(int codProdutoDetalhe, bool retornarSomenteCodigo = false)
        {
            try
            {
                List<ProdutoDetalheSelectViewModel> retornoViewModelLsitaProdutosDetalheComplemento = new List<ProdutoDetalheSelectViewModel>();
                ProdutoDetalheSelectViewModel rProdutoDetalheComplementoViewModel;

                var pd = new EFSelectParam<PRODUTODETALHECOMPLEMENTO>();
                pd.Filter = r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe &&
                                 r.PRODUTODETALHE_COMPLEMENTO.DATADELETE == null &&
                                 r.PRODUTODETALHE_COMPLEMENTO.DATAPAUSADO == null &&
                                 r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.DESCONTINUADO == "N" &&
                                 r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Complemento;
                pd.Order = r => r.OrderBy(s => s.PRODUTODETALHE.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(x => x.PRODUTODETALHE.PRODUTOS.NOME);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE.PRODUTOS);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE.PRODUTOS.ETIQUETAS);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE_COMPLEMENTO);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE_COMPLEMENTO.PRODUTOS);

                foreach (var itemProdutoDetalheComplemento in Options.Unit.ProdutoDetalheComplemento.Select(pd))
                {
                    // In code-only mode only the complement detail key is filled and every other
                    // field stays at its default. This serves callers that need just the set of
                    // linked keys.
                    if (retornarSomenteCodigo)
                    {
                        rProdutoDetalheComplementoViewModel = new ProdutoDetalheSelectViewModel()
                        {
                            CodigoProdutoDetalhe = itemProdutoDetalheComplemento.CODIGOPRODUTODETALHECOMPLEMENTO
                        };
                    }
                    else
                    {
                        rProdutoDetalheComplementoViewModel = new ProdutoDetalheSelectViewModel()
                        { 
                            NomeCategoriaProduto = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.ETIQUETAS.DESCRICAO,
                            NomeProduto = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.NOME,
                            CodigoCategoriaProduto = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.CODIGOETIQUETA,
                            CodigoProdutoDetalhe = itemProdutoDetalheComplemento.CODIGOPRODUTODETALHECOMPLEMENTO,
                            Valor = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.PRECOVENDA
                        };
                    }

                    retornoViewModelLsitaProdutosDetalheComplemento.Add(rProdutoDetalheComplementoViewModel);
                }
                return new ListResponse<ProdutoDetalheSelectViewModel>(retornoViewModelLsitaProdutosDetalheComplemento);
            }

            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToListResponse<ProdutoDetalheSelectViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheSelectViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists the complements available for sale with any of the given product details on one
        /// platform. Duplicate input codes are removed before they go into the Contains filter. A
        /// complement linked to two of the details yields one link row per product before the final
        /// Distinct.
        /// </summary>
        public Consumer.CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels.ProdutoDetalheSelectViewModel> ListarComplementosPorProdutoDetalheVenda(int[] codProdutoDetalheLista, PlataformaVendaProdutos plataforma)
        {
            try
            {
                // Removing repeats keeps the IN list short. It does not change which rows match.
                int[] codigos = codProdutoDetalheLista.Distinct().ToArray();

                var pd = new EFSelectParam<PRODUTODETALHECOMPLEMENTO>();
                pd.Filter = r => codigos.Contains(r.CODIGOPRODUTODETALHE) &&
                                 r.PRODUTODETALHE_COMPLEMENTO.DATADELETE == null &&
                                 r.PRODUTODETALHE_COMPLEMENTO.DATAPAUSADO == null &&
                                 r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.DESCONTINUADO == "N" &&
                                 r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Complemento;
                // The platform test applies to the complement's own flags, not to those of the
                // product it is linked to. Values outside the four cases add no filter.
                switch (plataforma)
                {
                    case PlataformaVendaProdutos.Desktop:
                        pd.Filter = pd.Filter.And(r => r.PRODUTODETALHE_COMPLEMENTO.DESKTOP);
                        break;
                    case PlataformaVendaProdutos.ComandaMobile:
                        pd.Filter = pd.Filter.And(r => r.PRODUTODETALHE_COMPLEMENTO.COMANDAMOBILE);
                        break;
                    case PlataformaVendaProdutos.CardapioDigital:
                        pd.Filter = pd.Filter.And(r => r.PRODUTODETALHE_COMPLEMENTO.CARDAPIODIGITAL);
                        break;
                    case PlataformaVendaProdutos.MeldaNia:
                        pd.Filter = pd.Filter.And(r => r.PRODUTODETALHE_COMPLEMENTO.MELDANIA);
                        break;
                }
                pd.Order = r => r.OrderBy(s => s.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(x => x.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.NOME);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE_COMPLEMENTO);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE_COMPLEMENTO.PRODUTOS);
                pd.SelectOptions.Includes.Add(e => e.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.ETIQUETAS);

                // Distinct compares the projected view models by their type's equality. Whether
                // two links to the same complement collapse into one entry depends on how
                // ProdutoDetalheSelectViewModel defines equality.
                var setItensListaResponse = new ListResponse<ProdutoDetalheSelectViewModel>(Options.Unit.ProdutoDetalheComplemento.Select(pd)
                                            .Select(r => new ProdutoDetalheSelectViewModel()
                                            {
                                                NomeCategoriaProduto = r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.ETIQUETAS.DESCRICAO,
                                                NomeProduto = r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.NOME,
                                                CodigoCategoriaProduto = r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.CODIGOETIQUETA,
                                                CodigoProdutoDetalhe = r.CODIGOPRODUTODETALHECOMPLEMENTO,
                                                Valor = r.PRODUTODETALHE_COMPLEMENTO.PRECOVENDA
                                            })
                                            .ToList()
                                            .Distinct()
                                            .ToList());                

                return setItensListaResponse;

            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToListResponse<ProdutoDetalheSelectViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheSelectViewModel>(ex);
            }
        }

        /// <summary>
        /// Same filter as RetornaProdutosDetalheComplementoAtribuidosEmProduto, but it returns a
        /// DTO carrying two GUIDs. CodigoGuidOpcao is the link row's GUID, and CodigoGuid is the
        /// complement detail's GUID. No order is set, so rows come back in whatever order the
        /// repository returns them.
        /// </summary>
        public ListResponse<ComplementoProdutoDetalheDto> RetornaComplementosProdutoDetalheAtribuidosEmProduto(int codProdutoDetalhe)
        {
            try
            {
                List<ComplementoProdutoDetalheDto> retornoViewModelLsitaProdutosDetalheComplemento = new List<ComplementoProdutoDetalheDto>();
                ComplementoProdutoDetalheDto rProdutoDetalheComplementoViewModel;

                var pd = new EFSelectParam<PRODUTODETALHECOMPLEMENTO>();
                pd.Filter = r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe &&
                                 r.PRODUTODETALHE_COMPLEMENTO.DATADELETE == null &&
                                 r.PRODUTODETALHE_COMPLEMENTO.DATAPAUSADO == null &&
                                 r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.DESCONTINUADO == "N" &&
                                 r.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Complemento;

                foreach (var itemProdutoDetalheComplemento in Options.Unit.ProdutoDetalheComplemento.Select(pd))
                {
                    rProdutoDetalheComplementoViewModel = new ComplementoProdutoDetalheDto()
                    {
                        Descricao = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.NOME,
                        CodigoGuidOpcao = itemProdutoDetalheComplemento.CODIGOGUID,
                        Valor = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.PRECOVENDA,
                        CodigoGuid = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.CODIGOGUID,
                        DataPausado = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.DATAPAUSADO,
                        DataDelete = itemProdutoDetalheComplemento.PRODUTODETALHE_COMPLEMENTO.DATADELETE,
                    };
                    retornoViewModelLsitaProdutosDetalheComplemento.Add(rProdutoDetalheComplementoViewModel);
                }
                return new ListResponse<ComplementoProdutoDetalheDto>(retornoViewModelLsitaProdutosDetalheComplemento);
            }

            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToListResponse<ComplementoProdutoDetalheDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ComplementoProdutoDetalheDto>(ex);
            }
        }

        /// <summary>
        /// Returns the GUID of an active detail whose product is not discontinued. Callers get null
        /// whenever the lookup fails for any reason, including when no active detail matches,
        /// because every exception is logged and swallowed.
        /// </summary>
        public string RetornaProdutoDetalheCodigoGuid(int codProdutoDetalhe)
        {
            string guid = null;

            try
            {
                var pd = new EFSelectParam<PRODUTODETALHE>();
                pd.Filter = r => r.CODIGO == codProdutoDetalhe &&
                                 r.DATADELETE == null &&
                                 r.PRODUTOS.DESCONTINUADO == "N";

                // When no row matches, FirstOrDefault yields null and reading CODIGOGUID throws.
                // The catch then logs it and the method returns null.
                guid = Options.Unit.ProdutoDetalhe.Select(pd).FirstOrDefault().CODIGOGUID;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }

            return guid;
        }

        #endregion
        #endregion

        #region Pesquisa

        /// <summary>
        /// Finds the single plain detail of a product: not deleted, without a size, and belonging
        /// to a product that is not personalizable. When none exists it throws
        /// RuleValidationException with PadraoRes.NaoLocalizado formatted with the product code. If
        /// several rows match, FindFirst takes one of them.
        /// </summary>
        private int ObterCodidoDetalheInternal(int codProduto)
        {
            var pd = new EFFilterParam<PRODUTODETALHE>();
            pd.Filter = r => r.CODIGOPRODUTO == codProduto &&
                              r.DATADELETE == null &&
                              r.CODIGOPRODUTOTAMANHO == null
                              && r.PRODUTOS.PERSONALIZAVEL == false;

            var retorno = Options.Unit.ProdutoDetalhe.FindFirst(pd);
            if (retorno == null)
            {
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codProduto));
            }

            return retorno.CODIGO;
        }

        /// <summary>
        /// Public wrapper around ObterCodidoDetalheInternal. On success the value is always
        /// present. On failure the caller gets the converted error response and no value.
        /// </summary>
        public SingleResponse<int?> ObterCodigoProdutoDetalhe(int codProduto)
        {
            try
            {
                return new SingleResponse<int?>(ObterCodidoDetalheInternal(codProduto));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }

        /// <summary>
        /// Maps details to ProdutoVendaDto through MapperProdutoDetalhe. apenasAtivos only excludes
        /// deleted details; paused details and details of discontinued products are still returned.
        /// Without it there is no filter and every detail comes back.
        /// </summary>
        public ListResponse<ProdutoVendaDto> ListarDetalhe(bool apenasAtivos)
        {
            try
            {
                var pd = new EFSelectParam<PRODUTODETALHE>();
                if (apenasAtivos)
                {
                    pd.Filter = r => r.DATADELETE == null;
                }
                var entities = Options.Unit.ProdutoDetalhe.Select(pd);

                var lista = new List<ProdutoVendaDto>();
                entities.ForEach(r =>
                {
                    ProdutoVendaDto elto = MapperProdutoDetalhe.Map(r);
                    lista.Add(elto);
                });
                return new ListResponse<ProdutoVendaDto>(lista);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<ProdutoVendaDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoVendaDto>(ex);
            }
        }

        /// <summary>
        /// Loads one product by key and maps it. A missing key throws KeyNotFoundException, which
        /// the general catch turns into an error SingleResponse.
        /// </summary>
        public SingleResponse<ProdutoVendaDto> Selecionar(int codProduto)
        {
            try
            {
                var entity = Options.Unit.Produto.Find(codProduto);
                if (entity == null)
                {
                    throw new KeyNotFoundException();
                }

                var pesquisado = MapperProduto.Map(entity);
                return new SingleResponse<ProdutoVendaDto>(pesquisado);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<ProdutoVendaDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ProdutoVendaDto>(ex);
            }
        }

        /// <summary>
        /// Lists products, optionally only those whose DESCONTINUADO equals OpcoesSN.Nao. Products
        /// removed through Excluir are marked discontinued and therefore drop out of the active
        /// list.
        /// </summary>
        public ListResponse<ProdutoVendaDto> Listar(bool apenasAtivos)
        {
            try
            {
                var pd = new EFSelectParam<PRODUTOS>();
                if (apenasAtivos)
                {
                    pd.Filter = r => r.DESCONTINUADO == OpcoesSN.Nao;
                }
                var entities = Options.Unit.Produto.Select(pd);

                var lista = new List<ProdutoVendaDto>();
                foreach (var entity in entities)
                {
                    ProdutoVendaDto item = MapperProduto.Map(entity);
                    lista.Add(item);
                }
                return new ListResponse<ProdutoVendaDto>(lista);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<ProdutoVendaDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoVendaDto>(ex);
            }
        }

        /// <summary>
        /// Returns the plain detail keys of the configured tip products. The tip product comes
        /// first and the excess-tip product second, and each is added only when configured. An
        /// inactive configuration gives an empty list. A configured product without a plain detail
        /// makes ObterCodidoDetalheInternal throw, so the call returns the error response instead
        /// of a partial list.
        /// </summary>
        public ListResponse<int> RetornarCodigoDetalheGorjeta()
        {
            try
            {
                List<int> lista = new List<int>();
                // The configuration comes from ConfiguracaoFlyweight.GetGorjetaConfig, called with
                // false.
                GorjetaConfig config = ConfiguracaoFlyweight.GetGorjetaConfig(false);

                // Retorna o código com as configurações padrão do sistema para Gorjeta
                if (config.Ativo)
                {
                    if (config.CodigoProdutoGorjeta != null)
                    {
                        int? codigo = ObterCodidoDetalheInternal(config.CodigoProdutoGorjeta.Value);
                        if (codigo == null)
                        {
                            throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, config.CodigoProdutoGorjeta.Value));
                        }
                        lista.Add(codigo.Value);
                    }

                    if (config.CodigoProdutoGorjetaExcedente != null)
                    {
                        int? codigo = ObterCodidoDetalheInternal(config.CodigoProdutoGorjetaExcedente.Value);
                        if (codigo == null)
                        {
                            throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, config.CodigoProdutoGorjetaExcedente.Value));
                        }
                        lista.Add(codigo.Value);
                    }
                }


                return new ListResponse<int>(lista);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<int>(ex);
            }
        }

        #endregion

        #region Manutencao

        /// <summary>
        /// Overwrites ESTOQUEATUAL with novaQtd; it does not add to it. Example: stock 10 and
        /// novaQtd 7 give 7. A null quantity stores null. A detail that is not found raises
        /// RuleValidationException with PadraoRes.NaoLocalizado.
        /// </summary>
        public IExecutionResponse AtualizarSaldo(int codProdutoDetalhe, decimal? novaQtd)
        {
            try
            {
                var rItemProdutoDetalhe = Options.Unit.ProdutoDetalhe.Find(codProdutoDetalhe);
                if (rItemProdutoDetalhe == null)
                {                    
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codProdutoDetalhe));
                }

                rItemProdutoDetalhe.ESTOQUEATUAL = novaQtd;
                int retorno = Options.Unit.ProdutoDetalhe.Modify(rItemProdutoDetalhe);
                // A Modify result of 0 is treated as a failed save and reported with
                // PadraoRes.ErroAoSalvar instead of success.
                if (retorno == 0)
                    return new ExecutionResponse(false, PadraoRes.ErroAoSalvar);

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Creates or updates a product from param.Produto and returns its key. A Codigo equal to
        /// default(int) means a new product; any other value loads the stored row, which is then
        /// fully overwritten with the DTO values. The row is validated before it is added or
        /// modified.
        /// </summary>
        public SingleResponse<int?> Salvar(SalvarParam param)
        {
            try
            {
                PRODUTOS rProduto;
                if (param.Produto.Codigo == default(int))
                {
                    rProduto = new PRODUTOS();
                }
                else
                {
                    rProduto = Options.Unit.Produto.Find(param.Produto.Codigo);
                }

                rProduto.CODIGOPRODUTOTIPO = (int)param.Produto.TipoProduto;
                rProduto.PERSONALIZAVEL = param.Produto.Personalizavel;
                // Boolean DTO flags are stored as OpcoesSN.Sim or OpcoesSN.Nao, the form the
                // listing filters compare against.
                rProduto.DESCONTINUADO = param.Produto.Descontinuado ? OpcoesSN.Sim : OpcoesSN.Nao;
                rProduto.NOME = param.Produto.Nome;
                rProduto.CODIGOPERSONALIZADO = param.Produto.CodigoPersonalizado;
                // A null or empty custom code is stored as "0", so the column is never left empty.
                if (rProduto.CODIGOPERSONALIZADO == null || rProduto.CODIGOPERSONALIZADO == "")
                {
                    rProduto.CODIGOPERSONALIZADO = "0";
                }
                rProduto.CODIGOETIQUETA = param.Produto.CodigoEtiqueta;
                // An explicit unit code wins. Otherwise the sigla is looked up. An unknown sigla
                // leaves CODIGOUNIDADECOMERCIAL as it already was on the entity.
                if (param.Produto.CodigoUnidadeMedida != null)
                {
                    rProduto.CODIGOUNIDADECOMERCIAL = param.Produto.CodigoUnidadeMedida;
                }
                else if (param.Produto.SiglaUnidadeMedida != null)
                {
                    var unidadeComercialPesquisa = Options.Unit.UnidadeComercializacao.SelecionarSigla(param.Produto.SiglaUnidadeMedida);

                    if (unidadeComercialPesquisa != null)
                    {
                        rProduto.CODIGOUNIDADECOMERCIAL = unidadeComercialPesquisa.CODIGO;
                    }
                }
                // ITEMPORKG depends only on the sigla matching UnidadesComercializacao.Quilo. A
                // product whose unit is given by code alone gets OpcoesSN.Nao here.
                rProduto.ITEMPORKG = param.Produto.SiglaUnidadeMedida == UnidadesComercializacao.Quilo ? OpcoesSN.Sim : OpcoesSN.Nao;

                // Product-level prices are reset to zero on every save. Per-detail prices are set
                // by SalvarDetalhe.
                rProduto.PRECOCUSTO = decimal.Zero;
                rProduto.PRECOVENDA = decimal.Zero;

                rProduto.ISENTOTAXASERVICO = param.Produto.IsentoTaxaServico ? OpcoesSN.Sim : OpcoesSN.Nao;
                rProduto.ITEMCOZINHA = param.Produto.ItemCozinha ? OpcoesSN.Sim : OpcoesSN.Nao;
                rProduto.CODIGOCOZINHA = param.Produto.CodigoCozinha;
                rProduto.ESTOQUECONTROLADO = param.Produto.EstoqueControlado ? OpcoesSN.Sim : OpcoesSN.Nao;
                rProduto.DESCRICAO = param.Produto.Descricao;
                rProduto.MODOPREPARO = param.Produto.ModoPreparo;

                // NFC-e use is stored as a short, 1 or 0.
                rProduto.UTILIZANFCE = (short)(param.Produto.UtilizaNFCe ? 1 : 0);
                rProduto.NCM = param.Produto.Ncm;
                rProduto.CEST = param.Produto.Cest;
                rProduto.ALIQUOTATRANSPARENCIA = param.Produto.AliquotaTransparencia;
                rProduto.CODBENEFISCAL = param.Produto.CodBeneficioFiscal;
                rProduto.CODINDICADORPRODUCAO = param.Produto.CodigoIndicadorProducao;
                rProduto.USACONFIGICMS = param.Produto.UsaConfigIcms.ToInt16();
                rProduto.CONFIGICMS = param.Produto.CodigoConfigIcms;
                rProduto.SITUACAOTRIBUTARIAPIS = param.Produto.CodigoSituacaoTributariaPis;
                rProduto.TIPOALIQUOTAPIS = param.Produto.TipoAliquotaPis;
                rProduto.ALIQUOTAPIS = param.Produto.AliquotaPis;
                rProduto.SITUACAOTRIBUTARIACOFINS = param.Produto.CodigoSituacaoTributariaCofins;
                rProduto.TIPOALIQUOTACOFINS = param.Produto.TipoAliquotaCofins;
                rProduto.ALIQUOTACOFINS = param.Produto.AliquotaCofins;
                rProduto.EXTIPI = param.Produto.ExTipi;

                // Validacao geral
                rProduto.GetValidationResponse().ThrowWhenFalse();

                // A new entity still has CODIGO 0 and is added, taking the key from Add. A loaded
                // one is modified and keeps its key.
                int codigo = rProduto.CODIGO;
                if (rProduto.CODIGO == 0)
                {
                    codigo = Options.Unit.Produto.Add(rProduto);
                }
                else
                {
                    Options.Unit.Produto.Modify(rProduto);
                }

                return new SingleResponse<int?>(codigo);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }

        /// <summary>
        /// Creates or updates one product detail and returns its key. Negative prices are clamped
        /// to zero before use. All stamps of the call share momento, which is the caller's value or
        /// the database server time.
        /// </summary>
        public SingleResponse<int?> SalvarDetalhe(int codProduto, SalvarDetalheParam param)
        {
            try
            {
                PRODUTODETALHE rProdutoDetalhe;
                DateTime momento = param.Momento ?? Options.Unit.Db.ObterDataHoraServidor();
                decimal? precoCusto = param.Detalhe.PrecoCusto;
                decimal precoVenda = param.Detalhe.PrecoVenda;

                // precoCusto is nullable. A null cost makes the comparison false and stays null,
                // while -5 becomes 0.
                if (precoCusto < 0) { precoCusto = 0; }
                if (precoVenda < 0) { precoVenda = 0; }

                // A new detail takes codProduto and DATAINSERT. An existing detail keeps its
                // current product link, and codProduto is not applied to it.
                if (param.Detalhe.Codigo == default(int))
                {
                    rProdutoDetalhe = new PRODUTODETALHE() { DATAINSERT = momento };
                    if (rProdutoDetalhe.CODIGOPRODUTO == default(int))
                    {
                        rProdutoDetalhe.CODIGOPRODUTO = codProduto;
                    }
                }
                else
                {
                    rProdutoDetalhe = Options.Unit.ProdutoDetalhe.Find(param.Detalhe.Codigo);
                    rProdutoDetalhe.DATAUPDATE = momento;
                }

                rProdutoDetalhe.PRECOCUSTO = precoCusto;
                rProdutoDetalhe.PRECOVENDA = precoVenda;

                rProdutoDetalhe.CODIGOBARRA = param.Detalhe.CodigoBarra;
                rProdutoDetalhe.ESTOQUECONTROLADO = param.Detalhe.EstoqueControlado;
                rProdutoDetalhe.ESTOQUEMINIMO = param.Detalhe.EstoqueMinimo;
                rProdutoDetalhe.ESTOQUEATUAL = param.Detalhe.EstoqueAtual;
                rProdutoDetalhe.COMANDAMOBILE = param.Detalhe.ComandaMobile;
                rProdutoDetalhe.CARDAPIODIGITAL = param.Detalhe.CardapioDigital;
                rProdutoDetalhe.MELDANIA = param.Detalhe.Meldania;
                rProdutoDetalhe.DESKTOP = param.Detalhe.Desktop;
                // Saving with Pausado set stamps the pause with the current momento, so saving a
                // paused detail again moves its pause time. Saving with Pausado cleared removes
                // the pause.
                rProdutoDetalhe.DATAPAUSADO = param.Detalhe.Pausado ? (DateTime?)momento : null;

                // A null size makes this a plain detail, which is the kind
                // ObterCodidoDetalheInternal looks for.
                rProdutoDetalhe.CODIGOPRODUTOTAMANHO = param.Detalhe.CodigoProdutoTamanho;

                // Validacao geral
                rProdutoDetalhe.GetValidationResponse().ThrowWhenFalse();

                // Same insert-or-modify choice as in Salvar. The returned key is the new one from
                // Add, or the existing one.
                int codigo = rProdutoDetalhe.CODIGO;
                if (rProdutoDetalhe.CODIGO == 0)
                {
                    codigo = Options.Unit.ProdutoDetalhe.Add(rProdutoDetalhe);
                }
                else
                {
                    Options.Unit.ProdutoDetalhe.Modify(rProdutoDetalhe);
                }

                return new SingleResponse<int?>(codigo);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }

        /// <summary>
        /// Saves technical sheet entries that link the owner codProdutoDetalhe to ingredient
        /// details with a quantity and a promotional price. An entry with Codigo 0 is inserted as
        /// built from the DTO. Any other entry loads the stored row and updates only its quantity
        /// and promotional price, keeping its ingredient link. The first failure ends the loop.
        /// </summary>
        public IExecutionResponse SalvarFichas(int codProdutoDetalhe, List<ProdutoFichaDto> lista)
        {
            try
            {
                PRODUTOFICHA rFicha;
                foreach (var item in lista)
                {
                    // This fresh row is what gets validated, even for updates. On the update path
                    // it is then replaced by the loaded row before Modify.
                    rFicha = new PRODUTOFICHA();
                    rFicha.CODIGOPRODUTODETALHE = codProdutoDetalhe;
                    rFicha.CODIGOPRODUTODETALHEITEM = item.CodigoProdutoDetalhe;
                    rFicha.QUANTIDADE = item.Quantidade;
                    rFicha.PRECOPROMO = item.PrecoPromocional;

                    // Validacao geral
                    rFicha.GetValidationResponse().ThrowWhenFalse();

                    if (item.Codigo == 0)
                    {
                        Options.Unit.ProdutoFicha.Add(rFicha);
                    }
                    else
                    {
                        // A key that no longer exists raises KeyNotFoundException, which becomes
                        // an error response.
                        rFicha = Options.Unit.ProdutoFicha.Find(item.Codigo);
                        if (rFicha == null)
                        {
                            throw new KeyNotFoundException();
                        }

                        rFicha.QUANTIDADE = item.Quantidade;
                        rFicha.PRECOPROMO = item.PrecoPromocional;

                        Options.Unit.ProdutoFicha.Modify(rFicha);
                    }
                }

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Removes a technical sheet entry by key with the repository's Remove. No DATADELETE stamp
        /// is involved.
        /// </summary>
        public IExecutionResponse RemoverFicha(int codProdutoFicha)
        {
            try
            {
                Options.Unit.ProdutoFicha.Remove(codProdutoFicha);
                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Returns the owner keys of every sheet entry that uses codProdutoDetalhe as an
        /// ingredient. The owner detail must not be deleted, and its size must not be deleted when
        /// it has one. An owner that uses the ingredient in two entries appears twice.
        /// </summary>
        private IEnumerable<int> ListarCodigoVinculosFicha(int codProdutoDetalhe)
        {
            var pd = new EFSelectParam<PRODUTOFICHA>();
            pd.Filter = r => r.CODIGOPRODUTODETALHEITEM == codProdutoDetalhe
                        && r.PRODUTODETALHE.DATADELETE == null
                        && (r.PRODUTODETALHE.CODIGOPRODUTOTAMANHO == null || r.PRODUTODETALHE.PRODUTOTAMANHO.DATADELETE == null)
                        ;
            var fichas = Options.Unit.ProdutoFicha.Select(pd);

            var lista = new List<int>();
            foreach (var item in fichas)
            {
                lista.Add(item.CODIGOPRODUTODETALHE);
            }
            return lista;
        }

        /// <summary>
        /// Recomputes the cost price of every active detail whose technical sheet uses the given
        /// detail, and returns how many were changed. It acts only when the given detail's product
        /// type is FichaTecnica; otherwise it returns 0 and changes nothing. A detail that is not
        /// found raises KeyNotFoundException, which becomes an error response.
        /// </summary>
        public SingleResponse<int?> AtualizarPrecoCustoFichaTecnica(int codProdutoDetalhe)
        {
            try
            {
                int cnt = 0;
                var pdOrigem = Options.Unit.ProdutoDetalhe.Find(codProdutoDetalhe);
                if (pdOrigem == null)
                {
                    throw new KeyNotFoundException();
                }

                if (pdOrigem.PRODUTOS.CODIGOPRODUTOTIPO != (int)ProdutoTipos.FichaTecnica)
                {
                    return new SingleResponse<int?>(0);
                }

                var vinculos = ListarCodigoVinculosFicha(codProdutoDetalhe);
                foreach (var codPd in vinculos)
                {
                    var pdAlvo = Options.Unit.ProdutoDetalhe.Find(codPd);

                    // Cost is the sum of quantity times the ingredient's cost price, with null
                    // counted as 0. Example: 2 × 3.50 plus 0.5 × 10.00 gives 12.00.
                    decimal valor = pdAlvo.ITENSDAFICHA.Sum(f => (f.QUANTIDADE ?? 0) * (f.PRODUTODETALHEITEM.PRECOCUSTO ?? 0));
                    // Only details whose stored cost differs are written and counted. A detail
                    // listed twice is counted once, because its second pass finds the cost already
                    // equal.
                    if (valor != pdAlvo.PRECOCUSTO)
                    {
                        pdAlvo.PRECOCUSTO = valor;
                        // This stamp uses the local machine clock, not the server time used by the
                        // save methods.
                        pdAlvo.DATAUPDATE = DateTime.Now;
                        Options.Unit.ProdutoDetalhe.Modify(pdAlvo);
                        cnt++;
                    }
                }

                return new SingleResponse<int?>(cnt);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }

        /// <summary>
        /// Soft-deletes a product. It prefixes the name with "* Excluído * " and sets DESCONTINUADO
        /// to "S", which the active filters exclude. Calling it again adds the prefix again.
        /// Failures return a SingleResponse, which the method returns as its IExecutionResponse.
        /// </summary>
        public IExecutionResponse Excluir(int codProduto)
        {
            try
            {
                var rowToDelete = Options.Unit.Produto.Find(codProduto);
                if (rowToDelete == null)
                {
                    throw new KeyNotFoundException();
                }
                rowToDelete.NOME = "* Excluído * " + rowToDelete.NOME;
                rowToDelete.DESCONTINUADO = "S";
                Options.Unit.Produto.Modify(rowToDelete);

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }

        /// <summary>
        /// Soft-deletes a detail by setting DATADELETE to the caller's momento. No earlier value is
        /// checked, so deleting the same detail again overwrites its deletion time. A missing key
        /// raises KeyNotFoundException, which becomes an error response.
        /// </summary>
        public IExecutionResponse ExcluirDetalhe(int codProdutoDetalhe, DateTime momento)
        {
            try
            {
                var rowToDelete = Options.Unit.ProdutoDetalhe.Find(codProdutoDetalhe);
                if (rowToDelete == null)
                {
                    throw new KeyNotFoundException();
                }
                rowToDelete.DATADELETE = momento;
                Options.Unit.ProdutoDetalhe.Modify(rowToDelete);

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }

        #endregion
    }
}
