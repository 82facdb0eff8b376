/*
 * Computes item values for order item structures, works out per-item ICMS relief, and keeps an
 * order's tip items in line with its service total. A structure is a main group plus child groups,
 * and each group is an item with its complements. CalcularEstruturaGenericaInternal prices every
 * group through CalcularItemGenericoInternal, passing parent quantities down.
 * SomarEstruturaGenericaInternal then rolls the per-item values up into ValorComplemento,
 * ValorFilho and ValorTotal. For tips, AdicionarGorjeta reads the tip configuration and clears the
 * existing tip items. It then splits the order's service total into a normal and an excess amount
 * and writes each one as its own order item through the Options.Unit repositories.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Common.Db;
using Consumer.Common.Misc.Sequences;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Services.Fiscal;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService
    {
        /// <summary>
        /// Prices one group, the item and its complements, and returns the calculated copy made by
        /// Clone. It fills only the unit values (ValorItem, and ValorTotal for complements) and
        /// leaves the main item's aggregate fields null for SomarEstruturaGenericaInternal to fill.
        /// </summary>
        private TGrupo CalcularItemGenericoInternal<TGrupo, TItem>(
            TGrupo grupo, bool usarQtdPai, decimal? qtdExternaPai)
            where TGrupo : IItemComplemento<TItem>
            where TItem : IItemValor
        {
            TGrupo itemCalculado = grupo.Clone();

            decimal valorUnitarioItem;
            decimal? qtdPai = null;
            decimal? qtdComplemento = null;

            // A null or non-positive external quantity leaves qtdPai null, so the unit value is
            // calculated without a parent quantity.
            if (usarQtdPai && qtdExternaPai > decimal.Zero)
                qtdPai = qtdExternaPai;

            CalculoValorItemParam param = new CalculoValorItemParam
            {
                QuantidadePai = qtdPai,
                AtribuirMinimo = false
            };
            valorUnitarioItem = CalcularValorItemInternal(itemCalculado.Item, param);
            itemCalculado.Item.ValorItem = valorUnitarioItem;

            if (itemCalculado.Complementos != null)
            {
                // The complements' parent quantity is the parent multiplier (1 when there is none)
                // times this item's quantity. For example, qtdPai 2 and Quantidade 3 give 6. With
                // usarQtdPai false or a zero quantity it stays null.
                if (usarQtdPai && itemCalculado.Item.Quantidade > decimal.Zero)
                    qtdComplemento = qtdPai.GetValueOrDefault(decimal.One) * itemCalculado.Item.Quantidade;

                foreach (var complemento in itemCalculado.Complementos)
                {
                    param = new CalculoValorItemParam
                    {
                        QuantidadePai = qtdComplemento,
                        AtribuirMinimo = false
                    };
                    valorUnitarioItem = CalcularValorItemInternal(complemento.Content, param);

                    // A complement has no complements or children of its own, so its total is just
                    // its unit value. SomarEstruturaGenericaInternal later sums these totals into
                    // the main item's ValorComplemento.
                    complemento.Content.ValorItem = valorUnitarioItem;
                    complemento.Content.ValorComplemento = decimal.Zero;
                    complemento.Content.ValorFilho = decimal.Zero;
                    complemento.Content.ValorTotal = valorUnitarioItem;
                }
            }

            // The main item's aggregates are cleared so stale totals from the input never survive.
            // They are recomputed by SomarEstruturaGenericaInternal.
            itemCalculado.Item.ValorComplemento = null;
            itemCalculado.Item.ValorFilho = null;
            itemCalculado.Item.ValorTotal = null;

            // Promotion and gift items are zeroed after the complements were priced, so their
            // complements keep their values. The rolled-up total of such an item then equals its
            // complements alone.
            if (itemCalculado.Item.TipoItem == PedidoItemTipos.Promocao ||
                itemCalculado.Item.TipoItem == PedidoItemTipos.Brinde)
            {
                itemCalculado.Item.PrecoCusto = decimal.Zero;
                itemCalculado.Item.ValorUnitario = decimal.Zero;
                itemCalculado.Item.ValorItem = decimal.Zero;
                itemCalculado.Item.ValorComplemento = null;
                itemCalculado.Item.ValorFilho = null;
                itemCalculado.Item.ValorTotal = null;
            }

            return itemCalculado;
        }

        /// <summary>
        /// Prices a whole structure: the main group first, then each child group with a quantity
        /// derived from the main item. It returns the cloned structure with each group replaced by
        /// its calculated version.
        /// </summary>
        private TEstrutura CalcularEstruturaGenericaInternal<TEstrutura, TGrupo, TItem>(
            TEstrutura estrutura, bool usarQtdPai, decimal? qtdPaiExterna = null)
            where TEstrutura : IItemEstrutura<TGrupo>
            where TGrupo : IItemComplemento<TItem>
            where TItem : IItemValor
        {
            int QTD_BASE = 1;

            TEstrutura estruturaClone;
            Sequence32<TGrupo> filhoClone;
            TGrupo itemCalculado;
            decimal? qtdPai = null;
            decimal? qtdFilho = null;

            // When parent quantities are used, the external quantity is raised to at least 1. For
            // example, 0.5 becomes 1 and 3 stays 3. A null value fails the comparison and stays
            // null, which CalcularItemGenericoInternal then ignores.
            if (usarQtdPai)
            {
                qtdPai = qtdPaiExterna;
                if (qtdPai <= QTD_BASE)
                    qtdPai = QTD_BASE;
            }

            estruturaClone = estrutura.Clone();

            itemCalculado = CalcularItemGenericoInternal<TGrupo, TItem>(estruturaClone.Principal, usarQtdPai, qtdPai);

            estruturaClone.Principal = itemCalculado;

            // The children's parent quantity is the clamped parent quantity (1 if null) times the
            // main item's quantity. For example, 3 × 2 gives 6 for each child.
            if (usarQtdPai)
                qtdFilho = (qtdPai ?? QTD_BASE) * estruturaClone.Principal.Item.Quantidade;

            if (estruturaClone.Filhos != null)
            {
                for (int i = 0; i < estruturaClone.Filhos.Count; i++)
                {
                    // Each child is recalculated and written back into its Sequence32 slot by
                    // index.
                    filhoClone = estruturaClone.Filhos[i];
                    itemCalculado = CalcularItemGenericoInternal<TGrupo, TItem>(filhoClone.Content, usarQtdPai, qtdFilho);
                    filhoClone.Content = itemCalculado;
                }
            }

            return estruturaClone;
        }

        /// <summary>
        /// Rolls the unit values set by CalcularItemGenericoInternal up into totals on a cloned
        /// structure. Children are summed first because the main item's ValorFilho is the sum of
        /// the children's ValorTotal. Children have no children of their own here, so their
        /// ValorFilho is always zero.
        /// </summary>
        private TEstrutura SomarEstruturaGenericaInternal<TEstrutura, TGrupo, TItem>(TEstrutura estrutura)
            where TEstrutura : IItemEstrutura<TGrupo>
            where TGrupo : IItemComplemento<TItem>
            where TItem : IItemValor
        {
            TEstrutura estruturaClone = estrutura.Clone();
            TGrupo grupo;
            TItem item;

            foreach (var filho in estruturaClone.Filhos ?? Enumerable.Empty<Sequence32<TGrupo>>())
            {
                grupo = filho.Content;
                item = grupo.Item;

                // A child without a complement list ends with ValorComplemento null, which the
                // total formula below treats as zero.
                item.ValorComplemento = null;
                grupo = filho.Content;
                if (grupo.Complementos != null)
                {
                    grupo = filho.Content;
                    item = grupo.Item;
                    grupo = filho.Content;
                    var complementos = grupo.Complementos;
                    // LINQ Sum over nullable decimals skips null entries and yields zero for an
                    // empty list.
                    item.ValorComplemento = complementos.Sum(r => r.Content.ValorTotal);

                    grupo = filho.Content;
                    item = grupo.Item;
                    if (item.ValorComplemento == null)
                    {
                        grupo = filho.Content;
                        item = grupo.Item;
                        item.ValorComplemento = decimal.Zero;
                    }
                }

                grupo = filho.Content;
                item = grupo.Item;
                item.ValorFilho = decimal.Zero;

                grupo = filho.Content;
                item = grupo.Item;
                grupo = filho.Content;
                // Null parts count as zero. For example, a child with ValorItem 5 and one
                // complement totalling 1 gets ValorTotal 6.
                item.ValorTotal = (grupo.Item.ValorItem ?? decimal.Zero) + (grupo.Item.ValorComplemento ?? decimal.Zero) + (grupo.Item.ValorFilho ?? decimal.Zero);

                grupo = filho.Content;
                item = grupo.Item;
                if (item.ValorTotal == null)
                {
                    grupo = filho.Content;
                    item = grupo.Item;
                    item.ValorTotal = decimal.Zero;
                }
            }

            // Unlike the children, the main item starts its ValorComplemento at zero rather than
            // null, so it is zero even with no complement list.
            grupo = estruturaClone.Principal;
            item = grupo.Item;
            item.ValorComplemento = decimal.Zero;

            grupo = estruturaClone.Principal;
            if (grupo.Complementos != null)
            {
                grupo = estruturaClone.Principal;
                item = grupo.Item;
                grupo = estruturaClone.Principal;
                var complementos = grupo.Complementos;
                item.ValorComplemento = complementos.Sum(r => r.Content.ValorTotal);

                grupo = estruturaClone.Principal;
                item = grupo.Item;
                if (item.ValorComplemento == null)
                {
                    grupo = estruturaClone.Principal;
                    item = grupo.Item;
                    item.ValorComplemento = decimal.Zero;
                }
            }

            grupo = estruturaClone.Principal;
            item = grupo.Item;
            item.ValorFilho = decimal.Zero;

            if (estruturaClone.Filhos != null)
            {
                grupo = estruturaClone.Principal;
                item = grupo.Item;
                // The children's totals computed in the loop above feed the main item here, so
                // this must run after that loop.
                item.ValorFilho = estruturaClone.Filhos.Sum(r => r.Content.Item.ValorTotal);

                grupo = estruturaClone.Principal;
                item = grupo.Item;
                if (item.ValorFilho == null)
                {
                    grupo = estruturaClone.Principal;
                    item = grupo.Item;
                    item.ValorFilho = decimal.Zero;
                }
            }

            grupo = estruturaClone.Principal;
            item = grupo.Item;
            grupo = estruturaClone.Principal;
            // Worked example: the main item has ValorItem 10, complements totalling 2 and one
            // child totalling 6, which gives ValorTotal 18.
            item.ValorTotal = (grupo.Item.ValorItem ?? decimal.Zero) + (grupo.Item.ValorComplemento ?? decimal.Zero) + (grupo.Item.ValorFilho ?? decimal.Zero);

            grupo = estruturaClone.Principal;
            item = grupo.Item;
            if (item.ValorTotal == null)
            {
                grupo = estruturaClone.Principal;
                item = grupo.Item;
                item.ValorTotal = decimal.Zero;
            }

            return estruturaClone;
        }

        /// <summary>
        /// Returns the ICMS relief values for one product of an order. Any exception, including one
        /// from a missing order, is logged and turned into an error response instead of being
        /// thrown.
        /// </summary>
        public SingleResponse<NFeItemIcms> RetornarIcmsDesoneradoItem(int codPedido, int codProduto, decimal? valorTotalItem)
        {
            try
            {
                FiscalConfig config = ConfiguracaoFlyweight.GetFiscalConfig(false);
                // When NFC-e is off or no relief calculation form is configured, a response with
                // both relief fields null is returned and no tax data is read.
                if (!config.NFCeAtivo || config.FormaCalcIcmsDeson.ToStringOrNull() == null)
                    return new SingleResponse<NFeItemIcms>(new NFeItemIcms
                    {
                        N28a_vICMSDeson = null,
                        N28_ICMSDesonDescNF = null
                    });

                InfoIcms infoIcms = SrvCreator.CriarTributoService().SelecionarInfoIcms(codProduto);

                // The order's flag that decides whether the relief reduces the invoice value is
                // passed into the tax calculation.
                PEDIDOS venda = Options.Unit.Pedido.Find(codPedido);

                NFeItemIcms calc = CalculadoraImpostos
                    .CalcularIcms(infoIcms, valorTotalItem.ToDecimal(), config.FormaCalcIcmsDeson, venda.ICMSDESONDIMINUIVALORNF);

                return new SingleResponse<NFeItemIcms>(calc);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<NFeItemIcms>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<NFeItemIcms>(ex);
            }
        }

        /// <summary>
        /// Removes at most one item of the normal tip product and one of the excess tip product
        /// from the order. Any failure is reported as an unsuccessful response, not thrown.
        /// </summary>
        private IExecutionResponse RemoverItensGorjetaInternal(int codPedido, GorjetaConfig configGorjeta)
        {
            IExecutionResponse response = null;

            try
            {
                // Items are matched by the product of their product detail, not by the detail
                // code. FindFirst means only the first matching item of each product is removed.
                EFFilterParam<CALVONO.Consumer.Data.Entities.ITENSPEDIDO> filterParam = new EFFilterParam<CALVONO.Consumer.Data.Entities.ITENSPEDIDO>
                {
                    Filter = r => r.CODIGOPEDIDO == codPedido &&
                                   r.PRODUTODETALHE.CODIGOPRODUTO == configGorjeta.CodigoProdutoGorjeta
                };
                CALVONO.Consumer.Data.Entities.ITENSPEDIDO gorjeta = Options.Unit.PedidoItem.FindFirst(filterParam);
                if(gorjeta != null)
                {
                    Options.Unit.PedidoItem.Remove(gorjeta.CODIGO);
                }

                // The same filter object is reused with the condition switched to the excess tip
                // product.
                filterParam.Filter = r => r.CODIGOPEDIDO == codPedido &&
                                            r.PRODUTODETALHE.CODIGOPRODUTO == configGorjeta.CodigoProdutoGorjetaExcedente;
                gorjeta = Options.Unit.PedidoItem.FindFirst(filterParam);
                if(gorjeta != null)
                {
                    Options.Unit.PedidoItem.Remove(gorjeta.CODIGO);
                }

                response = new ExecutionResponse(true, PedidoServiceRes.ItensGorjetaRemovidosComSucesso);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, ex.Message);
            }

            return response;
        }
        
        /// <summary>
        /// Creates or updates the order item for the product detail in itemParam and sets its value
        /// to itemParam.ValorUnitario. Exceptions, including a missing product detail on insert,
        /// come back as an unsuccessful response.
        /// </summary>
        private IExecutionResponse ConfigurarItemGorjetaInternal(int codPedido, CriarItemParam itemParam)
        {
            int QTD_BASE = 1;

            IExecutionResponse response = null;
            bool inserindoNovoItem = false;

            try
            {
                EFFilterParam<CALVONO.Consumer.Data.Entities.ITENSPEDIDO> filterParam = new EFFilterParam<CALVONO.Consumer.Data.Entities.ITENSPEDIDO>
                {
                    Filter = r => r.CODIGOPEDIDO == codPedido &&
                                   r.CODIGOPRODUTODETALHE == itemParam.CodigoProdutoDetalhe
                };
                // An item already on the order with the same product detail is updated in place
                // instead of a second one being added.
                CALVONO.Consumer.Data.Entities.ITENSPEDIDO gorjeta = Options.Unit.PedidoItem.FindFirst(filterParam);
                if (gorjeta == null)
                {
                    inserindoNovoItem = true;
                    CALVONO.Consumer.Data.Entities.PRODUTODETALHE pd = 
                        Options.Unit.ProdutoDetalhe.Find(itemParam.CodigoProdutoDetalhe);

                    // A new tip item is a service item with quantity 1, no parent item, not
                    // printed, and origin Venda unless itemParam gives one.
                    gorjeta = new CALVONO.Consumer.Data.Entities.ITENSPEDIDO
                    {
                        CODIGOPEDIDO = codPedido,
                        CODIGOPRODUTODETALHE = pd.CODIGO,
                        NOMEPRODUTO = pd.PRODUTOS.NOME,
                        CODIGOCOLABORADOR = itemParam.CodigoColaborador,
                        CODIGOITEMPEDIDOTIPO = (int)PedidoItemTipos.Servico,
                        ITEMPEDIDOPAI = null,
                        DATAHORACADASTRO = DateTime.Now,
                        IMPRESSO = "N",
                        JUNCAOMESA = "N",
                        DETALHES = "",
                        QUANTIDADE = QTD_BASE,
                        CODIGOPEDIDOORIGEM = (int)PedidoOrigens.Venda
                    };

                    if (itemParam.Origem != null)
                        gorjeta.CODIGOPEDIDOORIGEM = (int)itemParam.Origem;
                }

                // Unit, item and total values are all set to the same amount, which matches the
                // fixed quantity of 1. On an existing item only these values change.
                gorjeta.VALORUNITARIO = itemParam.ValorUnitario;
                gorjeta.VALORITEM = itemParam.ValorUnitario;
                gorjeta.VALORTOTAL = itemParam.ValorUnitario;

                // Add or Modify is chosen by whether the item was found, so the repository is
                // never asked to insert a duplicate.
                if (inserindoNovoItem)
                    Options.Unit.PedidoItem.Add(gorjeta);
                else
                    Options.Unit.PedidoItem.Modify(gorjeta);

                response = new ExecutionResponse(true,
                    string.Format(PedidoServiceRes.ItemDefinidoComSucesso, itemParam.CodigoProdutoDetalhe));
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Splits the service amount into a normal part, capped at a percentage of the items'
        /// value, and an excess part. The two parts always add up to the service amount.
        /// </summary>
        private CalculoGorjetaModel CalcularGorjetaInternal(GorjetaConfig configGorjeta,
            decimal? valorServico, decimal? valorItens)
        {
            CalculoGorjetaModel ret = new CalculoGorjetaModel();

            try
            {
                decimal valorServicoValida = valorServico.GetValueOrDefault();
                // The cap is the items' value times LimitePercentualGorjeta percent, passed
                // through Truncar(2). For example, items worth 200 at 10% give 20.00.
                decimal vlrGorjeta = (valorItens.GetValueOrDefault() *
                    (configGorjeta.LimitePercentualGorjeta / 100.000m)).Truncar(2);

                // With a cap of 20: service 0 gives 0 and 0. Service 15 gives normal 15 and excess
                // 0. Service 20.04 is within 0.05 of the cap, so normal is 20.04 and excess 0.
                // Service 25 gives normal 20 and excess 5.
                if (valorServicoValida == decimal.Zero)
                    vlrGorjeta = 0;
                else if (vlrGorjeta > valorServicoValida)
                    vlrGorjeta = valorServicoValida;
                else if (valorServicoValida != vlrGorjeta && (valorServicoValida - vlrGorjeta) <= 0.05m)
                    vlrGorjeta = valorServicoValida;

                ret.ValorNormal = vlrGorjeta;
                ret.ValorExcedente = valorServicoValida - vlrGorjeta;
            }
            catch(Exception ex)
            {
                // On an exception the model is returned with its values unset, so neither
                // comparison against zero in AdicionarGorjeta succeeds and no tip item is written.
                Logger?.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Remove os itens de gorjeta do pedido e adiciona a gorjeta novamente
        /// </summary>
        /// <param name="codPedido">id do pedido</param>
        /// <returns>objeto de resposta da operação</returns>
        public IExecutionResponse AdicionarGorjeta(int codPedido)
        {
            // Existing tip items are always removed first, so turning tips off in the
            // configuration leaves the order with none. When tips are active, the items are
            // rebuilt from the current order totals.
            IExecutionResponse response;
            try
            {
                GorjetaConfig configGorjeta = ConfiguracaoFlyweight.GetGorjetaConfig(false);

                response = RemoverItensGorjetaInternal(codPedido, configGorjeta);
                
                // If removal failed, its response is returned and nothing is added.
                if (!response.Success)
                    return response;

                if (configGorjeta.Ativo)
                {
                    // A missing order raises DBKeyNotFoundException, which the general catch turns
                    // into an error response.
                    PEDIDOS pedido = Options.Unit.Pedido.Find(codPedido) ?? throw new DBKeyNotFoundException(codPedido);
                    
                    int? codColab = pedido.CODIGOCOLABORADOR;
                    CalculoGorjetaModel calcGorjeta = CalcularGorjetaInternal(configGorjeta, pedido.TOTALSERVICO, pedido.VALORTOTALITENS);
                    
                    // One parameter object is shared by both tip items. Only the product detail
                    // and value change between the two calls.
                    CriarItemParam itemParam = new CriarItemParam
                    {
                        CodigoColaborador = codColab,
                        Quantidade = 1,
                        Origem = PedidoOrigens.Venda
                    };

                    // Gorjeta normal.
                    if (configGorjeta.CodigoProdutoGorjeta != null && calcGorjeta.ValorNormal > 0)
                    {
                        // The product detail is looked up from the configured product code. A
                        // missing detail stops the whole operation with an exception.
                        var pd = Options.Unit.ProdutoDetalhe.SelecionarPorProduto(configGorjeta.CodigoProdutoGorjeta.Value);
                        if (pd == null)
                            throw new DBKeyNotFoundException(configGorjeta.CodigoProdutoGorjeta.Value);
                        
                        itemParam.CodigoProdutoDetalhe = pd.CODIGO;
                        itemParam.ValorUnitario = calcGorjeta.ValorNormal.Value;
                        // An unsuccessful response from the item write is turned into an
                        // exception, so the excess tip is not written after a failed normal tip.
                        ConfigurarItemGorjetaInternal(codPedido, itemParam)
                            .ThrowWhenFalse();
                    }

                    // Gorjeta excedente.
                    if (configGorjeta.CodigoProdutoGorjetaExcedente != null && calcGorjeta.ValorExcedente > 0)
                    {
                        var pd = Options.Unit.ProdutoDetalhe.SelecionarPorProduto(configGorjeta.CodigoProdutoGorjetaExcedente.Value);
                        if (pd == null)
                            throw new DBKeyNotFoundException(configGorjeta.CodigoProdutoGorjetaExcedente.Value);
                        
                        itemParam.CodigoProdutoDetalhe = pd.CODIGO;
                        itemParam.ValorUnitario = calcGorjeta.ValorExcedente.Value;
                        ConfigurarItemGorjetaInternal(codPedido, itemParam)
                            .ThrowWhenFalse();
                    }
                }

                response = new ExecutionResponse(true, PedidoServiceRes.RevisaoItensGorjetaRealizadaComSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        /// <summary>
        /// Remove itens de gorjeta do pedido
        /// </summary>
        /// <param name="codPedido">id do pedido</param>
        /// <returns>objeto de resposta da operação</returns>
        public IExecutionResponse RemoverGorjeta(int codPedido)
        {
            // Reads the current tip configuration so the same product codes used by
            // AdicionarGorjeta identify the items to delete.
            GorjetaConfig configGorjeta = ConfiguracaoFlyweight.GetGorjetaConfig(false);
            return RemoverItensGorjetaInternal(codPedido, configGorjeta);
        }
    }
}
