/*
 * Read-only queries over the items of an order: main item codes, printed item codes, whether
 * printing is pending, the edits allowed on one item, counts of printed and unprinted ticket
 * items, and the item codes still to print. Most methods build expression filters on ITENSPEDIDO,
 * combine them with And, and run them through Options.Unit.PedidoItem. The per-item check instead
 * reads through Options.CmdUnit.VendaCmd. Every method catches its own errors, logs them and
 * returns a failed response of its declared type, so callers get a response object rather than an
 * exception.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Filters.Extensions;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using Consumer.Abstractions.Data.Filters;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService
    {
        public ListResponse<int> SelecionarItensPrincipais(int codPedido)
        {
            try
            {
                // The work is left to the repository method, and its result is wrapped as is.
                var estrutura = Options.Unit.PedidoItem.ListarEstruturaCodigoPrincipalPedido(codPedido);

                return new ListResponse<int>(estrutura);
            }
            catch (ResponseException ex)
            {
                // Logger may be null, and then nothing is logged. The error response carried by
                // the exception is converted to the list type, so the caller still receives its
                // details.
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                // Any other exception becomes a failed response built from the exception itself.
                return new ListResponse<int>(ex);
            }
        }

        public ListResponse<int> SelecionarItensImpressos(int codPedido)
        {
            try
            {
                // OpcoesSN.Sim selects the printed side of the shared printed-status filter that
                // the three print-related methods use.
                var filtro = CriarFiltroBaseImpresso(OpcoesSN.Sim);

                var param = new EFSelectParam<ITENSPEDIDO>
                {
                    Filter = r =>
                        r.CODIGOPEDIDO == codPedido,
                    Order = r => r.OrderBy(s => s.CODIGO)
                };

                // And narrows the order filter, so only items that belong to codPedido and also
                // pass the printed filter remain.
                param.Filter = param.Filter.And(filtro);

                // Only the codes are projected, and they come back in ascending CODIGO order.
                // ToList makes the query run inside the try block, so a failure there is caught
                // below.
                var res = Options.Unit.PedidoItem.Select(param).Select(r => r.CODIGO).ToList();

                return new ListResponse<int>(res);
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

        public SingleResponse<bool> VerificarImpressaoPendente(int codPedido)
        {
            try
            {
                // OpcoesSN.Nao flips the shared filter to the not-printed side, so the count below
                // measures pending items.
                var filtro = CriarFiltroBaseImpresso(OpcoesSN.Nao);

                var param = new EFFilterParam<ITENSPEDIDO>();

                param.Filter = r =>
                    r.CODIGOPEDIDO == codPedido;

                param.Filter = param.Filter.And(filtro);

                var res = false;

                // A single matching item is enough. A count of 3 gives true and a count of 0 gives
                // false.
                if (Options.Unit.PedidoItem.Count(param) > 0)
                    res = true;

                return new SingleResponse<bool>(res);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<bool>(ex);
            }
        }

        /// <summary>
        /// Computes which edits the UI may offer for one order item. Rules apply in order, so later
        /// blocks override earlier ones, except that a deleted per-kilo item keeps PermiteEditar
        /// false after NegarTodos ran.
        /// </summary>
        public SingleResponse<OperacaoPermitidaItem> VerificarOperacaoPermitida(int codPedidoItem)
        {
            try
            {
                var model = new OperacaoPermitidaItem();
                var filtros = new List<IFilterItem>();
                // The command-side query is filtered by the item's own code, not by the order
                // code.
                filtros.AddFilter(Consumer.Services.Infra.Filters.PedidoItens.PedidoItemColunas.Codigo, FilterOperators.Equal, codPedidoItem);

                var paramCmd = new CmdSelectParam() { Filters = filtros };
                var pedidoItem = Options.CmdUnit.VendaCmd.SelecionarItemPedidoValidacao(paramCmd);

                // An unknown code becomes DBKeyNotFoundException, which the catch blocks below
                // turn into a failed response.
                if (pedidoItem == null)
                    throw new Common.Db.DBKeyNotFoundException(codPedidoItem.ToString());

                // Se esta deletado, nega tudo
                if (pedidoItem.DataExclusao != null)
                    model.NegarTodos();

                // Pode diminuir apenas se for maior do que 1 (nao pode ficar 0)
                if (pedidoItem.Quantidade <= 1)
                    model.PermiteDiminuir = false;

                // Se o item esta em alguma promocao, negar promocoes normais
                if (pedidoItem.CodigoPromocao != null)
                {
                    // Nao deve permitir nenhum edit padrao na quantidade, pois tanto de aumentar como de diminuir
                    // ira interferir na(s) promocao(oes) atrelada(s) ao item
                    model.PermiteAumentar = false;
                    model.PermiteDiminuir = false;
                    model.PermiteDuplicar = false;

                    // The promotion type is matched by the enum's description text. Changing that
                    // description changes which items are caught here.
                    string promocaoOrdem = EnumExtensions.ToDescription(TiposPromocao.ItemGratis);
                    // Only free-item promotions also lose the quantity or value change. Other
                    // promotions keep it.
                    if (pedidoItem.TipoPromocao == promocaoOrdem)
                        model.PermiteAlterarQuantidadeValor = false;
                }

                // Per-kilo rules run last, so they override the promotion block for the same
                // flags.
                if (pedidoItem.PorKilo == true)
                {
                    model.PermiteAumentar = false;
                    model.PermiteDiminuir = false;
                    model.PermiteDuplicar = false;
                    // This is the only rule that can grant editing again. A live per-kilo item
                    // gets true, while a deleted one stays false after NegarTodos.
                    model.PermiteEditar = pedidoItem.DataExclusao == null;
                }

                return new SingleResponse<OperacaoPermitidaItem>(model);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToSingleResponse<OperacaoPermitidaItem>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<OperacaoPermitidaItem>(ex);
            }
        }

        public SingleResponse<ItemFichaImpressa> RetornarQuantidadeItensFichas(int codPedido)
        {
            try
            {
                // Quantidade holds the unprinted count and QuantidadeImpressa the printed count.
                var res = new ItemFichaImpressa();

                // Only top-level items that are not packaging and not deleted are counted. This
                // count keeps those whose IMPRESSOFICHACONSUMO is not "S".
                var param = new EFSelectParam<ITENSPEDIDO>
                {
                    Filter = r =>
                        r.CODIGOPEDIDO == codPedido &&
                        r.CODIGOPAI == null &&
                        r.CODIGOITEMPEDIDOTIPO != (int)CALVONO.Common.PedidoItemTipos.Embalagem &&
                        r.IMPRESSOFICHACONSUMO != "S" &&
                        r.DATADELETE == null
                };

                // Five such items with two printed give Quantidade 3, and QuantidadeImpressa 2
                // after the second count.
                res.Quantidade = Options.Unit.PedidoItem.Count(param);

                // The same param object is reused, and only the printed test changes from != "S"
                // to == "S".
                param.Filter = r =>
                     r.CODIGOPEDIDO == codPedido &&
                     r.CODIGOPAI == null &&
                     r.CODIGOITEMPEDIDOTIPO != (int)CALVONO.Common.PedidoItemTipos.Embalagem &&
                     r.IMPRESSOFICHACONSUMO == "S" &&
                     r.DATADELETE == null;

                res.QuantidadeImpressa = Options.Unit.PedidoItem.Count(param);

                return new SingleResponse<ItemFichaImpressa>(res);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToSingleResponse<ItemFichaImpressa>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<ItemFichaImpressa>(ex);
            }
        }

        #region Protegidos

        public ListResponse<int> ListarItensParaImpressao(int codPedido, ItemPedidoImpressaoParam param)
        {
            try
            {
                // Unlike SelecionarItensImpressos, this method lists items on the not-printed side
                // of the filter.
                var filtro = CriarFiltroBaseImpresso(OpcoesSN.Nao);

                var param_ = new EFSelectParam<ITENSPEDIDO>
                {
                    Filter = r =>
                        r.CODIGOPEDIDO == codPedido
                };

                // The kitchen filter applies only for a positive code. A null param, a null code
                // or a code of 0 leaves every kitchen in.
                if (param?.CodigoCozinha != null && param?.CodigoCozinha > 0)
                    param_.Filter = param_.Filter.And(r => r.PRODUTODETALHE.PRODUTOS.CODIGOCOZINHA == param.CodigoCozinha);

                param_.Filter = param_.Filter.And(filtro);

                // A null param or a null list makes the comparison false, so then no code
                // restriction is added. A non-empty list keeps only items whose codes it contains.
                if (param?.ItensImpressos?.Count() > 0)
                    param_.Filter = param_.Filter.And(r => param.ItensImpressos.Contains(r.CODIGO));

                // The rows are read only for their codes, so entity tracking is switched off.
                param_.SelectOptions.TrackEntity = false;

                var resultList = Options.Unit.PedidoItem.Select(param_);

                var res = new List<int>();

                // No order is set for this query, so the codes follow the order the repository
                // returns.
                foreach (var item in resultList)
                    res.Add(item.CODIGO);

                return new ListResponse<int>(res);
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
    }
}
