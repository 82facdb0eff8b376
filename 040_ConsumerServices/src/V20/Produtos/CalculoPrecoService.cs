/*
 * Works out the cost, list and promotional sale prices for an order item. SelecionarPreco loads
 * the product detail to get the base prices, then picks one source for the promotional price.
 * Combo items use the combo option price, or the product's sale price, split by quantity. Items
 * with a selected wizard option use that option's promo price. Any other item asks the promotion
 * service for an active promotion by product and order origin. The results are then clamped at
 * zero and truncated with TruncarValor. The promotion formula is shared with the public
 * CalcularPrecoVendaPromo, and errors come back inside the response.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.CalculoPrecoModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System.Linq.Expressions;
using Consumer.Common.Db;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Promocoes;

namespace Consumer.Services.V20.Produtos
{
    public class CalculoPrecoService : ServiceUnit, ICalculoPrecoService
    {
        #region Calcular Preco de Venda dos Itens

        /// <summary>
        /// The product detail is looked up by the item's own code. Its PRECOVENDA is the fallback
        /// when the parent/item pair has no combo option.
        /// </summary>
        private decimal CalcularPrecoVendaComboInterno(ItemModel item, int? codProdutoDetalhePai)
        {
            // The parent code is required because the combo option is found by the pair of parent
            // code and item code.
            if (codProdutoDetalhePai == null)
            {
                throw new RuleValidationException($"É necessário informar o código do produto pai do item do combo: {item.CodigoProdutoDetalhe}");
            }

            var entProdDetalhePai = Options.Unit.ProdutoDetalhe.Selecionar(item.CodigoProdutoDetalhe);
            if (entProdDetalhePai == null)
            {
                throw new DBKeyNotFoundException(item.CodigoProdutoDetalhe.ToString());
            }

            var entOpcaoCombo = Options.Unit.ComboItemOpcao.SelecionarOpcaoCombo(codProdutoDetalhePai.Value, item.CodigoProdutoDetalhe);
            // Caso não encontre a opção no combo, considera que foi um item novo adicionado posteriormente ao combo, e então, utiliza o preço de venda do produto
            var precoVendaItemCombo = entOpcaoCombo?.PRECONOCOMBO ?? entProdDetalhePai.PRECOVENDA;
            // The combo price covers the whole quantity, so it is split per unit. For example,
            // 10.00 with quantity 4 gives 2.50. Quantities of 1 or less keep the full price, which
            // also avoids dividing by zero.
            if (item.Quantidade > 1)
            {
                precoVendaItemCombo = precoVendaItemCombo / item.Quantidade;
            }

            return precoVendaItemCombo.TruncarValor();
        }

        /// <summary>
        /// Promotion types other than Percentual and PrecoFixo skip the switch and return the 0.01
        /// default.
        /// </summary>
        private decimal CalcularPrecoVendaPromoInterno(PromocaoAtiva promo, decimal precoBase)
        {
            // seta o preço para 0,01, caso não seja possível obter outro valor
            decimal precoPromo = 0.01M;
            switch (promo.TipoPromo)
            {
                case TiposPromocao.Percentual:
                    // For example, base 20.00 at 15 gives 20.00 - 3.00 = 17.00. A null percentage
                    // counts as 0 and keeps the base price. A discount of 100 or more drops to
                    // zero or below and becomes 0.01.
                    precoPromo = precoBase - (precoBase * promo.ValorQtdPromocional.GetValueOrDefault() / 100);
                    precoPromo = precoPromo.TruncarValor();

                    if (precoPromo <= 0)
                    {
                        precoPromo = 0.01M;
                    }

                    break;
                case TiposPromocao.PrecoFixo:
                    // A null fixed value becomes 0, which the check below raises to 0.01.
                    precoPromo = promo.ValorQtdPromocional.GetValueOrDefault();
                    precoPromo = precoPromo.TruncarValor();

                    if (precoPromo <= 0)
                    {
                        precoPromo = 0.01M;
                    }

                    break;
            }

            return precoPromo;
        }

        /// <summary>
        /// Starts from the item's own ValorUnitario. That value is replaced only when neither the
        /// chosen option nor its question has a DATADELETE, so deleted options keep whatever price
        /// the item already carried. The caller only calls this when CodigoOpcaoWizardSelecionada
        /// is set, so .Value has a value here.
        /// </summary>
        private decimal? CalcularPrecoVendaWizardInterno(ItemModel item)
        {
            decimal? precoVendaItemWizard = item.ValorUnitario;
            var entOpcaoWizard = Options.Unit.WizardOpcao.Find(item.CodigoOpcaoWizardSelecionada.Value);
            if (entOpcaoWizard == null)
            {
                throw new DBKeyNotFoundException(item.CodigoOpcaoWizardSelecionada.ToString());
            }
            if (!entOpcaoWizard.DATADELETE.HasValue && !entOpcaoWizard.WIZARDPERGUNTAS.DATADELETE.HasValue)
            {
                precoVendaItemWizard = entOpcaoWizard.PRECOPROMO;
            }

            return precoVendaItemWizard;
        }

        public SingleResponse<PrecosItemModel> SelecionarPreco(ItemModel item, int? codProdutoDetalhePai)
        {
            try
            {
                var entProdDetalhe = Options.Unit.ProdutoDetalhe.Selecionar(item.CodigoProdutoDetalhe);
                if (entProdDetalhe == null)
                {
                    // This and any other exception in the block are caught below and returned as
                    // an error response.
                    throw new DBKeyNotFoundException(item.CodigoProdutoDetalhe);
                }

                var result = new PrecosItemModel()
                {
                    PrecoCusto = entProdDetalhe.PRECOCUSTO.GetValueOrDefault(),
                    PrecoVenda = entProdDetalhe.PRECOVENDA
                };

                // Verificar preço de venda - Combo
                if (item.TipoItem == PedidoItemTipos.ItemCombo)
                {
                    // The combo check comes first, so a combo item never takes the wizard or
                    // promotion paths, even if it has a wizard option.
                    result.PrecoVendaPromocional = CalcularPrecoVendaComboInterno(item, codProdutoDetalhePai);
                }
                // senão, verificar preço de venda c/ desconto - Wizard
                else if (item.CodigoOpcaoWizardSelecionada != null)
                {
                    var precoItemWizard = CalcularPrecoVendaWizardInterno(item);
                    // A null wizard price leaves PrecoVendaPromocional unset, so the item is sold
                    // at the normal price.
                    if (precoItemWizard != null)
                        result.PrecoVendaPromocional = precoItemWizard;
                }
                // c/ desconto - Grade
                else
                {
                    var serviceProm = SrvFactory.CriarPromocaoService(Options);
                    // Items without an origin are priced as store orders when looking up the
                    // promotion.
                    var origemPedido = item.OrigemEnum ?? PedidoOrigens.Loja;
                    var promoAtiva = serviceProm.VerificarPromocaoAtiva(item.CodigoProdutoDetalhe, origemPedido);
                    promoAtiva.ThrowWhenFalse();

                    var promo = promoAtiva.Model;
                    // Only percentage and fixed-price promotions change the price here. Other
                    // types, or no promotion, leave both the promotional price and CodigoPromocao
                    // unset.
                    if (promo != null && (promo.TipoPromo == TiposPromocao.Percentual || promo.TipoPromo == TiposPromocao.PrecoFixo))
                    {
                        var precoPromo = CalcularPrecoVendaPromoInterno(promo, result.PrecoVenda);

                        result.PrecoVendaPromocional = precoPromo;
                        result.CodigoPromocao = promo.Codigo;
                    }

                }

                // The list price is clamped at zero before truncation.
                if (result.PrecoVenda < 0)
                    result.PrecoVenda = 0;


                result.PrecoVenda = result.PrecoVenda.TruncarValor();
                // Comparing null with zero is false, so an unset promotional price stays null and
                // skips the truncation below.
                if (result.PrecoVendaPromocional < 0) result.PrecoVendaPromocional = 0;
                if (result.PrecoVendaPromocional != null)
                    result.PrecoVendaPromocional = result.PrecoVendaPromocional.Value.TruncarValor();

                return new SingleResponse<PrecosItemModel>(result);
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<PrecosItemModel>(exc);
            }
        }

        public SingleResponse<decimal?> SelecionarPrecoCusto(int codProdutoDetalhe)
        {
            try
            {
                var entProdDetalhe = Options.Unit.ProdutoDetalhe.Selecionar(codProdutoDetalhe);
                if (entProdDetalhe == null)
                {
                    throw new DBKeyNotFoundException(codProdutoDetalhe);
                }

                // A missing cost is reported as 0, matching the PrecoCusto set in SelecionarPreco.
                return new SingleResponse<decimal?>(entProdDetalhe.PRECOCUSTO.GetValueOrDefault());
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<decimal?>(exc);
            }
        }
        #endregion

        #region Calcular Preco de Venda da Promoção
        public SingleResponse<decimal> CalcularPrecoVendaPromo(PromocaoAtiva promo, decimal precoBase)
        {
            try
            {
                // Uses the same rules as the grade path, including the 0.01 floor, but for any
                // promotion type passed in.
                var result = CalcularPrecoVendaPromoInterno(promo, precoBase);
                return new SingleResponse<decimal>(result);
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<decimal>(exc);
            }
        }

        #endregion

    }
}
