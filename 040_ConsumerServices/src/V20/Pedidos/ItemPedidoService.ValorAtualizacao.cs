/*
 * Recomputes the values of an order item's structure and writes them back to the stored rows,
 * either for a single item or for the main items of an order. RecalcularItemInternal loads the
 * structure, runs the calculation and sum steps, then walks the main group, its complements and
 * the child groups, copying each model's four value fields into its entity. The public methods
 * differ only in which item codes they process and in how database failures are retried; all
 * report errors through an ExecutionResponse.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.Services.Extensions;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity.Infrastructure;
using System.Threading.Tasks;
using ItemPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService : ServiceUnit, IItemPedidoService
    {
        /// <summary>
        /// Grava no item salvo os valores calculados e devolve o valor total gravado.
        /// </summary>
        private decimal? AtualizarValorItemInternal<TItem>(TItem item) where TItem : ItemPedidoModels.IItemSalvo
        {
            // The model's Codigo must match a stored row; Find's result is used without a null
            // check.
            var itemBanco = Options.Unit.PedidoItem.Find(item.Codigo);

            // All four fields are overwritten, with null where the model holds null, and the
            // returned total is the ValorTotal just assigned.
            itemBanco.VALORITEM = item.ValorItem;
            itemBanco.VALORCOMPLEMENTO = item.ValorComplemento;
            itemBanco.VALORFILHO = item.ValorFilho;
            itemBanco.VALORTOTAL = item.ValorTotal;

            Options.Unit.PedidoItem.Modify(itemBanco);

            return itemBanco.VALORTOTAL;
        }

        private decimal? AtualizarValorGrupoInternal<TGrupo, TItem>(TGrupo grupo) where TGrupo :
            ItemPedidoModels.IItemComplemento<TItem>
            where TItem : ItemPedidoModels.IItemSalvo
        {
            // Only the group's own item total is returned; complement rows are written but their
            // totals are neither added nor returned, and a null Complementos list is skipped.
            var valorReturn = this.AtualizarValorItemInternal<TItem>(grupo.Item);
            if (grupo.Complementos != null)
                foreach (var c in grupo.Complementos)
                {
                    this.AtualizarValorItemInternal<TItem>(c.Content);
                }

            return valorReturn;
        }

        private decimal? AtualizarValorEstruturaInternal<TEstrutura, TGrupo, TItem>(TEstrutura estrutura) where TEstrutura :
            ItemPedidoModels.IItemEstrutura<TGrupo>
           where TGrupo :
           ItemPedidoModels.IItemComplemento<TItem>
           where TItem : ItemPedidoModels.IItemSalvo

        {
            var grupos = estrutura.Principal;

            // The returned value is the main item's total alone; child groups are written but
            // their totals are discarded here.
            var valorReturn = this.AtualizarValorGrupoInternal<TGrupo, TItem>(grupos);

            foreach (var g in estrutura.Filhos)
            {
                this.AtualizarValorGrupoInternal<TGrupo, TItem>(g.Content);
            }

            return valorReturn;
        }

        private decimal? RecalcularItemInternal(int codPedidoItem)
        {
            decimal? valorfinal = null;
            string msg = null;
            try
            {
                // Each step takes the structure returned by the previous one, so rows are written
                // only after calculation and summing have both run.
                var estruturaItem = SelecionarItemPedidoEstruturaInternal(codPedidoItem);

                estruturaItem = this.CalcularEstruturaGenericaInternal<ItemPedidoModels.ItemPedidoEstrutura, ItemPedidoModels.ItemPedidoGrupo, ItemPedidoModels.ItemValorModel>(estruturaItem, false);

                estruturaItem = this.SomarEstruturaGenericaInternal<ItemPedidoModels.ItemPedidoEstrutura, ItemPedidoModels.ItemPedidoGrupo, ItemPedidoModels.ItemValorModel>(estruturaItem);

                valorfinal = this.AtualizarValorEstruturaInternal<ItemPedidoModels.ItemPedidoEstrutura, ItemPedidoModels.ItemPedidoGrupo, ItemPedidoModels.ItemValorModel>(estruturaItem);

                // msg is set on both outcomes and written in finally, so every call logs one info
                // line, with either the final value or the error text, while the exception still
                // propagates.
                msg = $"Calculo do item: {codPedidoItem} - {valorfinal}";

            }
            catch (Exception e)
            {
                msg = $"Calculo do item com erro: {codPedidoItem} - {e.Message}";
                throw e;
            }
            finally
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    Logger.WriteInfo(msg);
                }
            }

            return valorfinal;

        }
        public IExecutionResponse RecalcularItem(int codPedidoItem)
        {
            try
            {
                // The returned total is discarded; a ResponseException hands back its own
                // Response, any other exception becomes a failed response, and there is no retry
                // here.
                RecalcularItemInternal(codPedidoItem);

                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                this.Logger?
                    .WriteResponse(e.Response);

                return e.Response;
            }
            catch (Exception e)
            {
                Logger?
                    .WriteException(e);

                return new ExecutionResponse(e);
            }
        }

        public IExecutionResponse RecalcularItens(int codPedido)
        {
            try
            {
                // Each main item is recalculated separately, and a DbUpdateException gets one
                // retry after a blocking five-second wait. If the retry also fails, the exception
                // leaves the loop, so items already processed keep their new values and the rest
                // are skipped.
                var codigos = Options.Unit.PedidoItem.ListarEstruturaCodigoPrincipalPedido(codPedido);
                foreach (var c in codigos)
                {
                    try
                    {
                        RecalcularItemInternal(c);
                    }
                    catch (DbUpdateException dbe)
                    {
                        this.Logger?.WriteException(dbe);
                        this.HandleFbException(SrvFactory.OrigemOperacao, dbe);
                        Task.Delay(TimeSpan.FromSeconds(5)).Wait();
                        RecalcularItemInternal(c);
                    }

                }
                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                this.Logger?
                    .WriteResponse(e.Response);

                return e.Response;
            }
            catch (Exception e)
            {
                Logger?
                    .WriteException(e);

                return new ExecutionResponse(e);
            }
        }


        public IExecutionResponse RecalcularItens(int codPedido, DateTime partirDe)
        {
            try
            {
                // Same flow as the overload above, with partirDe passed to the repository query
                // that selects the codes.
                var codigos = Options.Unit.PedidoItem.ListarEstruturaCodigoPrincipalPedido(codPedido, partirDe);
                foreach (var c in codigos)
                {
                    try
                    {
                        RecalcularItemInternal(c);
                    }
                    catch (DbUpdateException dbe)
                    {
                        this.Logger?.WriteException(dbe);
                        this.HandleFbException(SrvFactory.OrigemOperacao, dbe);
                        Task.Delay(TimeSpan.FromSeconds(5)).Wait();
                        RecalcularItemInternal(c);
                    }

                }
                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                this.Logger?
                    .WriteResponse(e.Response);

                return e.Response;
            }
            catch (Exception e)
            {
                Logger?
                    .WriteException(e);

                return new ExecutionResponse(e);
            }
        }

        public IExecutionResponse RecalcularItensTotalNulo(int codPedido)
        {
            try
            {
                // Same retry flow, with the codes taken from
                // ListarEstruturaCodigoPrincipalPedidoTotalNulo.
                var codigos = Options.Unit.PedidoItem.ListarEstruturaCodigoPrincipalPedidoTotalNulo(codPedido);
                foreach (var c in codigos)
                {
                    try
                    {
                        RecalcularItemInternal(c);
                    }
                    catch (DbUpdateException dbe)
                    {
                        this.Logger?.WriteException(dbe);
                        this.HandleFbException(SrvFactory.OrigemOperacao, dbe);
                        Task.Delay(TimeSpan.FromSeconds(5)).Wait();
                        RecalcularItemInternal(c);
                    }

                }
                return new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                this.Logger?
                    .WriteResponse(e.Response);

                return e.Response;
            }
            catch (Exception e)
            {
                Logger?
                    .WriteException(e);

                return new ExecutionResponse(e);
            }
        }
    }
}
