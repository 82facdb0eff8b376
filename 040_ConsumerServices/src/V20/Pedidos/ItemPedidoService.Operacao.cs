/*
 * Holds the item operations that touch stored rows directly: flagging an order item as printed,
 * copying print and production state from one item to another, and building an item's structure
 * from the database. The public methods catch every exception and report it through an
 * ExecutionResponse instead of throwing. Structure building goes from CriarEstruturaTInternal into
 * CriarItemGrupoTInternal and CriarComplementosTInternal, which share one CriacaoItemGrupoParam
 * whose QuantidadePai is rewritten before each call so every quantity is read against its own
 * parent.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.Services.Extensions;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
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

        private void MarcarImpressaoInternal(int codItemPedido, bool marcarComoProduzidoEntregue)
        {
            // Read once before the lookup so both timestamps below, when set, hold the same value.
            var dataHora = Options.Unit.Db.ObterDataHoraServidor();
            var itemPedEnt = Options.Unit.PedidoItem.Localizar(codItemPedido);
            if (itemPedEnt == null)
            {
                // Reaches MarcarItemComoImpresso's general catch and comes back as a failed
                // response, not a retry.
                throw new CommonObjects.RuleValidationException("Não encontrado");
            }

            itemPedEnt.IMPRESSO = CommonObjects.OpcoesSN.Sim;

            // Without the flag only IMPRESSO changes and any existing timestamps are left as they
            // are.
            if (marcarComoProduzidoEntregue)
            {
                itemPedEnt.DATAHORAENTREGUE = dataHora;
                itemPedEnt.DATAHORAPRODUZIDO = dataHora;
            }

            Options.Unit.PedidoItem.Modify(itemPedEnt);
        }

        public IExecutionResponse MarcarItemComoImpresso(int codItemPedido, bool marcarComoProduzidoEntregue = false)
        {
            try
            {
                // A DbUpdateException on the first attempt gets one retry after a blocking
                // three-second wait; a failure on the retry falls to the outer catch, which logs
                // it and passes it to HandleFbException again.
                try
                {
                    MarcarImpressaoInternal(codItemPedido, marcarComoProduzidoEntregue);
                }
                catch (DbUpdateException dbe)
                {
                    this.Logger?.WriteException(dbe);
                    this.HandleFbException(SrvFactory.OrigemOperacao, dbe);
                    Task.Delay(TimeSpan.FromSeconds(3)).Wait();
                    MarcarImpressaoInternal(codItemPedido, marcarComoProduzidoEntregue);
                }

                return new ExecutionResponse();
            }
            catch (DbUpdateException e)
            {
                this.Logger?
                    .WriteException(e);
                this.HandleFbException(SrvFactory.OrigemOperacao, e);

                return new ExecutionResponse(e);
            }
            catch (Exception e)
            {
                Logger?
                    .WriteException(e);

                return new ExecutionResponse(e);
            }
        }

        public IExecutionResponse CopiarDadosMonitor(int codItemPedidoAntigo, int codItemPedidoNovo)
        {
            try
            {
                // Both items must exist; if either lookup returns null nothing is changed.
                var itemPedidoAntigo = Options.Unit.PedidoItem.Localizar(codItemPedidoAntigo);
                var itemPedidoNovo = Options.Unit.PedidoItem.Localizar(codItemPedidoNovo);

                if (itemPedidoAntigo == null || itemPedidoNovo == null)
                {
                    throw new CommonObjects.RuleValidationException("Não encontrado");
                }

                itemPedidoNovo.IMPRESSO = itemPedidoAntigo.IMPRESSO;
                itemPedidoNovo.DATAHORAENTREGUE = itemPedidoAntigo.DATAHORAENTREGUE;
                itemPedidoNovo.DATAHORAPRODUZIDO = itemPedidoAntigo.DATAHORAPRODUZIDO;
                itemPedidoNovo.CODIGOCOLABORADORPRODUZIDO = itemPedidoAntigo.CODIGOCOLABORADORPRODUZIDO;
                itemPedidoNovo.CODIGOCOLABORADORENTREGUE = itemPedidoAntigo.CODIGOCOLABORADORENTREGUE;

                // Children of the new item get the old parent's values, not those of the old
                // item's children.
                foreach (var item in itemPedidoNovo.ITENSPEDIDOFILHOS)
                {
                    item.IMPRESSO = itemPedidoAntigo.IMPRESSO;
                    item.DATAHORAENTREGUE = itemPedidoAntigo.DATAHORAENTREGUE;
                    item.DATAHORAPRODUZIDO = itemPedidoAntigo.DATAHORAPRODUZIDO;
                    item.CODIGOCOLABORADORPRODUZIDO = itemPedidoAntigo.CODIGOCOLABORADORPRODUZIDO;
                    item.CODIGOCOLABORADORENTREGUE = itemPedidoAntigo.CODIGOCOLABORADORENTREGUE;
                }

                // Only the new parent is passed to Modify; its children were changed in place
                // through its ITENSPEDIDOFILHOS collection.
                Options.Unit.PedidoItem.Modify(itemPedidoNovo);

                return new ExecutionResponse();
            }
            catch (DbUpdateException e)
            {
                // Unlike MarcarItemComoImpresso, a database failure here is logged and returned
                // with no retry and no HandleFbException call.
                this.Logger?
                    .WriteException(e);

                return new ExecutionResponse(e);
            }
            catch (Exception e)
            {
                Logger?
                    .WriteException(e);

                return new ExecutionResponse(e);
            }

        }

        private TItem CriarItemGrupoTInternal<TItem>(int codPedidoItem, ItemPedidoModels.CriacaoItemGrupoParam<TItem> param)
            where TItem: ItemPedidoModels.IItemQuantidade
        {
            var intZero = 0;
            var intUm = 1;
            decimal newQtd;
            // The wizard-option navigation is loaded together with the item, making it available
            // to MapperCallback.
            var filtro = new EFFilterParam<ITENSPEDIDO>();
            filtro.Filter = r => r.CODIGO == codPedidoItem;
            filtro.SelectOptions.Includes.Add(r => r.ITEMPEDIDOWIZARDOPCAO);
            var itemped = Options.Unit.PedidoItem.FindFirst(filtro);

            var item = param.MapperCallback.Invoke(itemped);

            // The stored quantity is treated as a multiple of the parent's only when the flag is
            // set, a parent quantity is given and the two are equal. Example: parent 3 and item 3
            // give 3 / 3 = 1; parent 0.5 and item 0.5 give 1; a parent of exactly 1, zero or below
            // keeps the item's quantity. Whatever the branch, the result passes through
            // CalcularQuantidadeItem.
            if (param.QuantidadeFilhoDependePai &&
                param.QuantidadePai != null &&
                item.Quantidade == param.QuantidadePai.Value)
            {
                newQtd = item.Quantidade;

                if (param.QuantidadePai.GetValueOrDefault() > intUm)
                {
                    newQtd = item.Quantidade / param.QuantidadePai.Value;
                }
                else if (param.QuantidadePai.GetValueOrDefault() > intZero && param.QuantidadePai.GetValueOrDefault() < intUm)
                {
                    newQtd = 1;
                }
                item.Quantidade = Services.All.PedidoItemFuncoes.CalcularQuantidadeItem(newQtd);
            }

            return item;
        }

        private Common.Misc.Sequences.SequenceList32<TItem> CriarComplementosTInternal<TItem>(int codItemPai, ItemPedidoModels.CriacaoItemGrupoParam<TItem> param)
            where TItem: ItemPedidoModels.IItemQuantidade
        {

            // One entry per complement child, each built by CriarItemGrupoTInternal against the
            // caller's current QuantidadePai; SomenteFilhosAtivos is passed on to ListarFilho.
            var grupolist = new Common.Misc.Sequences.SequenceList32<TItem>();

            var ls = Options.Unit.PedidoItem.ListarFilho(codItemPai, TiposItemFilho.Complemento, param.SomenteFilhosAtivos);
            foreach (var lgrupo in ls)
            {
               
                var grupo = new Common.Misc.Sequences.Sequence32<TItem>(this.CriarItemGrupoTInternal<TItem>(lgrupo.CODIGO, param));

                grupolist.Add(grupo);
            }

            return grupolist;
        }

        private TEstrutura CriarEstruturaTInternal<TEstrutura, TGrupo, TItem>(int codPedidoItem, ItemPedidoModels.CriacaoItemGrupoParam<TItem> param)
            where TEstrutura: ItemPedidoModels.IItemEstrutura<TGrupo>, new()
            where TGrupo: ItemPedidoModels.IItemComplemento<TItem>, new()
            where TItem: ItemPedidoModels.IItemValor
        {
            TEstrutura returnlist;

            var principal = new TGrupo();

            // The main item is read against whatever QuantidadePai the caller put in param.
            var item = this.CriarItemGrupoTInternal<TItem>(codPedidoItem, param);
            principal.Item = item;

            // From here param is mutated; after the method returns, QuantidadePai holds the last
            // value set below, and the caller sees that value.
            param.QuantidadePai = item.Quantidade;

            principal.Complementos = this.CriarComplementosTInternal<TItem>(codPedidoItem, param);

            returnlist = new TEstrutura()
            {
                Principal = principal,
                Filhos = new Common.Misc.Sequences.SequenceList32<TGrupo>()
            };


            var ls = Options.Unit.PedidoItem.ListarFilho(codPedidoItem, TiposItemFilho.Item, param.SomenteFilhosAtivos);
            foreach (var litem in ls)
            {
                principal = new TGrupo();

                // Reset to the main item's quantity because the previous iteration left the last
                // child's quantity in param. Example: a main quantity of 2 and a child stored as 2
                // yield a child quantity built from 2 / 2 = 1, and that child's complements are
                // then compared against the child's own result.
                param.QuantidadePai = returnlist.Principal.Item.Quantidade;

                item = this.CriarItemGrupoTInternal<TItem>(litem.CODIGO, param);
                principal.Item = item;

                param.QuantidadePai = item.Quantidade;

                principal.Complementos = this.CriarComplementosTInternal<TItem>(litem.CODIGO, param);

                Common.Misc.Sequences.Sequence32<TGrupo> lgrupo = new Common.Misc.Sequences.Sequence32<TGrupo>(principal);

                returnlist.Filhos.Add(lgrupo);
            }

            return returnlist;
        }
    }
}
