/*
 * Builds order items and item structures and runs item-level queries, each through its own data
 * unit. Every public method opens a unit with UnitUtils.Create and gets the needed service from
 * Factory. Exceptions are logged and returned as error responses, and the unit is disconnected in
 * a finally block. Creation goes from CriarNovaEstrutura, which looks up the product, to
 * CriarItemInternal, which fills in type and price. The structure can then be priced with
 * AtribuirPrecoEstrutura and totalled with CalcularValorEstrutura. The remaining methods pass
 * their arguments to ItemPedidoService or PedidoService with no extra logic.
 */
using Consumer.Abstractions.Data;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.CalculoPrecoModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService : HubService, IVendaHubService
    {
        #region Item

        #region CalcularValorEstrutura

        /// <summary>
        /// Reprices an existing structure and recomputes its totals. ManterValorAtual is true and
        /// IgnorarPromocao is false, so AtribuirPrecoEstrutura gets a parameter that keeps current
        /// values and lets promotions apply. Its response is checked with ThrowWhenFalse before its
        /// Model reaches CalcularValorEstrutura. Any exception along the way becomes an error
        /// response.
        /// </summary>
        public SingleResponse<ItemEstruturaModel> CalcularValorEstrutura(ItemEstruturaModel estrutura)
        {
            // Starts as null so the finally block skips Disconnect when UnitUtils.Create itself
            // throws before assigning it.
            IUnitOptions options = null;
            var current = new ValorEstruturaParam()
            {
                IgnorarPromocao = false,
                ManterValorAtual = true,
            };

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var serv = Factory.CriarItemPedidoService(options);

                var resultAtribuir = serv.AtribuirPrecoEstrutura(estrutura, current);
                resultAtribuir.ThrowWhenFalse();

                return serv.CalcularValorEstrutura(resultAtribuir.Model);
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<ItemEstruturaModel>(error);
            }
            finally
            {
                // Runs on both the success and the error path, so the unit opened above is closed
                // whether or not pricing worked.
                options?.Disconnect();
            }

        }

        #endregion CalcularValorEstrutura

        #region CriarItem

        /// <summary>
        /// Builds one ItemModel from a product detail row, using a unit the caller owns. It does
        /// not disconnect that unit. A missing product raises DBKeyNotFoundException, which the
        /// public callers log and return as an error response. Fields from the parameter override
        /// values derived from the product in this order: name, type, origin, unit price, then item
        /// value.
        /// </summary>
        private ItemModel CriarItemInternal(IUnitOptions options, CriarItemParam param)
        {
            var calcService = Factory.CriarCalculoPrecoService(options);
            var produto = options.Unit.ProdutoDetalhe.Find(param.CodigoProdutoDetalhe);
            if (produto is null) throw new Consumer.Common.Db.DBKeyNotFoundException(param.CodigoProdutoDetalhe.ToString());

            // Starts from product data. A null PRECOCUSTO becomes 0, and a null param.Origem
            // defaults the origin to PedidoOrigens.Local.
            var item = new ItemModel()
            {
                CodigoProdutoDetalhe = produto.CODIGO,
                CodigoProduto = produto.CODIGOPRODUTO,
                NomeProduto = produto.NomeExtendido,
                Quantidade = param.Quantidade,
                PrecoCusto = produto.PRECOCUSTO.GetValueOrDefault(),
                OrigemEnum = param.Origem.GetValueOrDefault(PedidoOrigens.Local),
                CodigoColaborador = param.CodigoColaborador,
            };

            // A supplied name replaces the product name. When Tipo is null and the product is a
            // grade product, the switch below replaces it again with NomeExtendidoTamanho.
            if (!string.IsNullOrEmpty(param.Nome))
            {
                item.NomeProduto = param.Nome;
            }

            // An explicit Tipo skips the mapping from the product's type code. Otherwise the
            // numeric CODIGOPRODUTOTIPO is cast to ProdutoTipos.
            if (param.Tipo.HasValue)
            {
                item.TipoItem = param.Tipo.Value;
            }
            else
            {
                // Combo maps to Combo, ProdutoComposto to ParteComposicao, ProdutoGrade to
                // ProdutoTamanho with the size-qualified name, and Inteligente to Servico. Any
                // other type, including codes outside the enum, becomes Normal.
                switch ((ProdutoTipos)produto.PRODUTOS.CODIGOPRODUTOTIPO)
                {
                    case ProdutoTipos.Combo:
                        item.TipoItem = PedidoItemTipos.Combo;
                        break;
                    case ProdutoTipos.ProdutoComposto:
                        item.TipoItem = PedidoItemTipos.ParteComposicao;
                        break;
                    case ProdutoTipos.ProdutoGrade:
                        item.TipoItem = PedidoItemTipos.ProdutoTamanho;
                        item.NomeProduto = produto.NomeExtendidoTamanho;
                        break;
                    case ProdutoTipos.Inteligente:
                        item.TipoItem = PedidoItemTipos.Servico;
                        break;
                    default:
                        item.TipoItem = PedidoItemTipos.Normal;
                        break;
                }
            }

            if (param.Origem.HasValue)
            {
                item.OrigemEnum = param.Origem;
            }

            // An explicit unit price wins outright. No price lookup runs, and no promotion is
            // applied to the item.
            if (param.ValorUnitario.HasValue)
            {
                item.ValorUnitario = param.ValorUnitario;
            }
            else
            {
                // The price is selected for the item as built so far, with product codes, type and
                // origin already set. That is why this runs after the type mapping.
                var resultPreco = calcService.SelecionarPreco(item, null);
                resultPreco.ThrowWhenFalse();
                var precos = resultPreco.Model;
                item.ValorUnitario = precos.PrecoVenda;

                // param.Valor is read here, so a null Valor throws and is returned as an error by
                // the public caller. For example, PrecoVenda 10 with PrecoVendaPromocional 8 gives
                // a unit price of 8. When IgnorarPromocao is true, the price stays at 10.
                if (!param.Valor.IgnorarPromocao)
                {
                    if (precos.PrecoVendaPromocional.HasValue)
                    {
                        item.ValorUnitario = precos.PrecoVendaPromocional;
                    }

                    // The promotion code is applied on its own. An item can be marked with a
                    // promotion even when no promotional price came back.
                    if (precos.CodigoPromocao != null)
                    {
                        item.AplicarPromocao(precos.CodigoPromocao.Value);
                    }
                }
            }

            // The item value is set only when given explicitly. Otherwise it keeps whatever
            // ItemModel holds by default.
            if (param.ValorItem.HasValue)
            {
                item.ValorItem = param.ValorItem;
            }

            return item;
        }

        /// <summary>
        /// Creates a single item in its own unit. It returns the item with no structure-level
        /// pricing.
        /// </summary>
        public SingleResponse<ItemModel> CriarItem(CriarItemParam param)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                return new SingleResponse<ItemModel>(CriarItemInternal(options, param));
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<ItemModel>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion CriarItem

        #region CriarGrupo

        /// <summary>
        /// Wraps one new item in a group with an empty complement list. No structure pricing or
        /// totals are calculated.
        /// </summary>
        public SingleResponse<ItemGrupoModel> CriarGrupo(CriarGrupoParam param)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                return new SingleResponse<ItemGrupoModel>(new ItemGrupoModel()
                {
                    Item = CriarItemInternal(options, param.CriarItem),
                    Complementos = new(),
                });
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<ItemGrupoModel>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion CriarGrupo

        #region CriarNovaEstrutura

        /// <summary>
        /// Creates a structure whose principal group holds one item and no complements. Totals are
        /// calculated only when CalcularTotais is set.
        /// </summary>
        public SingleResponse<ItemEstruturaModel> CriarNovaEstrutura(CriarEstruturaItemParam param)
        {
            var quantidade = decimal.One;
            IUnitOptions options = null;

            try
            {
                // A zero or negative quantity falls back to 1. For example, 0 gives 1 and 2.5
                // stays 2.5.
                if (param.Quantidade > decimal.Zero) quantidade = param.Quantidade;

                options = UnitUtils.Create(Logger, DbSettings);
                var serv = Factory.CriarItemPedidoService(options);
                PRODUTODETALHE produto;
                string strProduto;

                // CodigoProduto takes precedence when both identifiers are given.
                // SelecionarPorProduto resolves a detail row from the product code, and Find uses
                // the detail key directly.
                if (param.CodigoProduto.HasValue)
                {
                    produto = options.Unit.ProdutoDetalhe.SelecionarPorProduto(param.CodigoProduto.Value);
                    strProduto = param.CodigoProduto.ToString();
                }
                else if (param.CodigoProdutoDetalhe.HasValue)
                {
                    produto = options.Unit.ProdutoDetalhe.Find(param.CodigoProdutoDetalhe.Value);
                    strProduto = param.CodigoProdutoDetalhe.ToString();
                }
                else
                {
                    // Raised when neither identifier is present. The generic catch below turns it
                    // into an error response.
                    throw new RuleValidationException("Identificado do produto não informado.");
                }

                // strProduto holds whichever key was used, so the not-found message names the
                // value actually searched for.
                if (produto is null) throw new Consumer.Common.Db.DBKeyNotFoundException(strProduto);

                // Nome and Tipo are left unset, so CriarItemInternal takes the name and item type
                // from the product itself.
                var criarItem = new CriarItemParam()
                {
                    CodigoProdutoDetalhe = produto.CODIGO,
                    CodigoColaborador = param.CodigoColaborador,
                    Quantidade = quantidade,
                    ValorUnitario = param.ValorUnitario,
                    ValorItem = param.ValorItem,
                    Origem = param.Origem,
                    Valor = param.Valor
                };

                var principal = new ItemGrupoModel();
                principal.Item = CriarItemInternal(options, criarItem);
                principal.Complementos = new();

                var estrutura = new ItemEstruturaModel() { Principal = principal, };

                SingleResponse<ItemEstruturaModel> response;
                // Without CalcularTotais the structure is returned as built. Its item still has
                // the unit price chosen in CriarItemInternal.
                if (param.CalcularTotais)
                {
                    var resultAtribuir = serv.AtribuirPrecoEstrutura(estrutura, param.Valor);
                    resultAtribuir.ThrowWhenFalse();
                    response = serv.CalcularValorEstrutura(resultAtribuir.Model);
                }
                else
                {
                    response = new(estrutura);
                }

                return response;
            }
            catch (ResponseException error)
            {
                Logger?.WriteException(error);
                return error.Response.ToSingleResponse<ItemEstruturaModel>();
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<ItemEstruturaModel>(error);
            }
            finally
            {
                options?.Disconnect();
            }

        }

        #endregion CriarNovaEstrutura

        #region CriarFilhosCombo

        /// <summary>
        /// Builds child groups for combo entries through ItemPedidoService inside a fresh unit.
        /// </summary>
        public ListResponse<ItemGrupoModel> CriarFilhosCombo(List<ComboItemInfo> filhos)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var serv = Factory.CriarItemPedidoService(options);

                return serv.CriarFilhosCombo(filhos);
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new ListResponse<ItemGrupoModel>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion

        #region CriarEstruturaTamanho

        /// <summary>
        /// Runs three steps in order on one unit: build the size structure, assign prices with
        /// param.Valor, then apply AtribuirMaiorPrecoTamanho. Each response is checked before the
        /// next step uses its Model. On success, the response from the last step is returned.
        /// </summary>
        public SingleResponse<ItemEstruturaModel> CriarEstruturaTamanho(ItemEstruturaModel estruturaAtual,
            CriacaoEstruturaTamanhoParam param)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var serv = Factory.CriarItemPedidoService(options);

                var result = serv.CriarEstruturaTamanho(estruturaAtual, param);
                result.ThrowWhenFalse();
                result = serv.AtribuirPrecoEstrutura(result.Model, param.Valor);
                result.ThrowWhenFalse();
                result = serv.AtribuirMaiorPrecoTamanho(result.Model);
                result.ThrowWhenFalse();
                return result;
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<ItemEstruturaModel>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion CriarEstruturaTamanho

        #region SelecionarItensDevolucao

        /// <summary>
        /// Both filters are nullable and go to the repository unchanged. Each returned row is
        /// mapped to PedidoItemDevolucao. If the query yields no rows, the response holds an empty
        /// list.
        /// </summary>
        public ListResponse<PedidoItemDevolucao> SelecionarItensDevolucao(int? codPedido, int? codItem)
        {
            IUnitOptions options = null;

            List<PedidoItemDevolucao> result = new();
            PedidoItemDevolucao devItem;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                foreach (var item in options.Unit.PedidoItem.SelecionarPassivelDevolucao(codPedido, codItem))
                {
                    devItem = MapperItem.MapPedidoItemDevolucao(item);
                    result.Add(devItem);
                }

                return new ListResponse<PedidoItemDevolucao>(result);
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new ListResponse<PedidoItemDevolucao>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion SelecionarItensDevolucao

        #region VerificarCalculoPendente

        /// <summary>
        /// Checks pending order processing first. Item calculation is checked only when that call
        /// succeeds with false or null, because GetValueOrDefault treats null as false. A failed
        /// first call, or a true result, is returned without the item check.
        /// </summary>
        public SingleResponse<bool?> VerificarCalculoPendente(int codPedido)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var result = Factory.CriarPedidoService(options).VerificarProcessamentoPendente(codPedido);
                if (result.Success && result.Model.GetValueOrDefault() == false)
                {
                    result = Factory.CriarItemPedidoService(options)
                        .VerificarItensNaoCalculados(codPedido);
                }

                return result;
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<bool?>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion

        #region CompararItemEditado

        public SingleResponse<ComparacaoResult> CompararItemEditado(int codItemOriginal)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                return Factory.CriarItemPedidoService(options).CompararItemEditado(codItemOriginal);
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<ComparacaoResult>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion CompararItemEditado

        #region AtualizarGorjeta

        /// <summary>
        /// Writes a general log entry for the order before touching the gratuity. If logging fails,
        /// ThrowWhenFalse stops the flow and AdicionarGorjeta is not called. Errors come back as
        /// SingleResponse&lt;bool?&gt; whatever type AdicionarGorjeta returns.
        /// </summary>
        public IExecutionResponse AtualizarGorjeta(int codPedido, RecalculoGorjetaParam param)
        {
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var logservice = Factory.CriarLogGeralService(options);
                var service = Factory.CriarItemPedidoService(options);

                var newLog = new Consumer.ServiceAbstractions.Services.Geral.LogGeralModels.NovoLogParam()
                {
                    Origem = "Pedido",
                    CodigoOrigem = codPedido,
                    Descricao = "Revisar item gorjeta",
                    CodigoUsuario = param.CodigoUsuario,
                };
                var log = logservice.Criar(newLog);
                log.ThrowWhenFalse();

                return service.AdicionarGorjeta(codPedido);
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<bool?>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        #endregion AtualizarGorjeta

        /// <summary>
        /// Sets the collaborator on every item in each structure: the principal item, its
        /// complements, each child item and each child's complements. Null complement and child
        /// lists are skipped, but Principal and its Item must not be null. The input structures are
        /// changed in place.
        /// </summary>
        private List<ItemEstruturaModel> AtribuirColaboradorEstrutura(IEnumerable<ItemEstruturaModel> estruturas, int? CodColaborador)
        {
            List<ItemEstruturaModel> result = new();
            ItemEstruturaModel itemEstrutura;


            foreach (var estrutura in estruturas)
            {
                estrutura.Principal.Item.CodigoColaborador = CodColaborador;

                if (estrutura.Principal.Complementos != null)
                {
                    foreach (var comp in estrutura.Principal.Complementos)
                    {
                        comp.Content.CodigoColaborador = CodColaborador;
                    }
                }

                if (estrutura.Filhos != null)
                {
                    foreach (var filho in estrutura.Filhos)
                    {
                        filho.Content.Item.CodigoColaborador = CodColaborador;

                        if (filho.Content.Complementos != null)
                        {
                            foreach (var comp in filho.Content.Complementos)
                            {
                                comp.Content.CodigoColaborador = CodColaborador;
                            }
                        }
                    }
                }

                // Cloning happens after the assignments, so each copy in the result already
                // carries the new collaborator code.
                itemEstrutura = estrutura.Clone();
                result.Add(itemEstrutura);
            }
            return result;
        }
        
        #region SelecionarResumoItens

        /// <summary>
        /// Returns the item summary for an order from ItemPedidoService, using a unit opened and
        /// closed here.
        /// </summary>
        public SingleResponse<Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem.ResumoItens> SelecionarResumoItens(int codPedido)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                return Factory.CriarItemPedidoService(options).SelecionarResumoItens(codPedido);
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new SingleResponse<Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem.ResumoItens>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }
        #endregion

        #endregion Item

        /// <summary>
        /// Returns the answers chosen for an order item being edited, with the same open, log and
        /// disconnect pattern as the methods above.
        /// </summary>
        public ListResponse<RespostasEscolhidasEdicao> SelecionarRespostasItemEdicao(int codPedidoItem)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                return Factory.CriarItemPedidoService(options).SelecionarRespostasItemEdicao(codPedidoItem);
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                return new ListResponse<RespostasEscolhidasEdicao>(error);
            }
            finally
            {
                options?.Disconnect();
            }
        }

    }
}
