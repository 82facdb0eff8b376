/*
 * Computes, stores and reports an order's monetary totals. It sums the order's items into tip and
 * non-tip amounts and a service-charge base, and derives service and discount amounts from the
 * stored percentages. It also builds a summary with the amount paid and the amount still due, and
 * prorates service or discount over a partial value. Inicializar must run first, because
 * TotalizarItensInternal reads gorjetaConfig and CalcularTotaisPedido uses the services created
 * there. Public methods catch exceptions and return them inside the response object, while the
 * Internal helpers let exceptions propagate to these wrappers.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using CALVONO.Consumer.Data.DbClient;
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects;
using Consumer.Resources.Services;
using System.Linq;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using Consumer.Utils.Extensions.Logging;
using Consumer.Services.Config;
using Consumer.Services.Infra.Configuracao.API;
using Consumer.CommonObjects.Logging;
using Consumer.Services.Fiscal;
using Consumer.Services.Extensoes;

namespace Consumer.Services.Pedido
{
    public partial class PedidoService : ServiceContext
    {
        /// <summary>
        /// Loaded in Inicializar. While it is null, TotalizarItensInternal throws on its first
        /// item, and the public wrappers turn that into an error response.
        /// </summary>
        private GorjetaViewModel gorjetaConfig;
        /// <summary>
        /// These collaborators are built in Inicializar over this service's own Db instance, so
        /// they read and write through the same context.
        /// </summary>
        private DbService srvDb;
        private Consumer.Services.Config.ConfigNFCeService srvConfigNfce;
        private Consumer.Services.Config.ConfiguracaoService srvConfiguracao;
        private Consumer.Services.Estoque.EstoqueService estSrv;
        private Consumer.Services.FilaMensagem.FilaMensagemService srvFila;
        private Consumer.Services.Contato.ContatoService srvContato;
        private Consumer.Services.Fiscal.CalculadoraFiscalService srvCalculaduraFiscal;
        private Consumer.Services.Geral.LogGeralService srvLogGeral;

        /// <summary>
        /// Reads only orders that are not deleted, and does not check for null: a missing or
        /// deleted order throws NullReferenceException. Callers that need a clear message check
        /// existence first. Null totals become 0, and a null percentage leaves the TaxaDesconto
        /// default unchanged.
        /// </summary>
        private TaxaDesconto SelecionarTaxasDescontosInternal(int codPedido)
        {
            var pedido = Db.PEDIDOS.Where(r => r.CODIGO == codPedido && r.DATADELETE == null).FirstOrDefault();
            var taxa = new TaxaDesconto()
            {
                Codigo = pedido.CODIGO,
                TotalDesconto = pedido.TOTALDESCONTO.GetValueOrDefault(),
                TotalServico = pedido.TOTALSERVICO.GetValueOrDefault(),
                ValorEntrega = pedido.VALORENTREGA
            };

            if (pedido.PERCENTUALDESCONTO.HasValue)
            {
                taxa.PercentualDesconto = pedido.PERCENTUALDESCONTO.Value;
            }

            if (pedido.PERCENTUALTAXASERVICO.HasValue)
            {
                taxa.PercentualTaxaServico = pedido.PERCENTUALTAXASERVICO.Value;
            }

            return taxa;
        }

        /// <summary>
        /// Walks the order's live items and fills several parallel sums. Example: a 100 item that
        /// is not a tip, has 10 of ICMS deson flagged to reduce the base, and is not service-exempt
        /// adds 100 to ValorTotalItensIncuindoGorjeta, 100 to ValorTotalItensNaoGorjeta, 90 to
        /// ValorTotalItensNaoGorjetaDescIcmsDesonNF, 10 to ValorTotalIcmsDeson, 100 to
        /// ValorBaseCalculoServico and 90 to ValorBaseCalculoServicoDescIcmsDesonNF.
        /// </summary>
        private TotalizacaoItens TotalizarItensInternal(int codPedido)
        {
            var totalizacao = new TotalizacaoItens();

            // ToList loads every item before the loop, so the navigation properties below are read
            // on materialized entities.
            foreach (var item in Db.ITENSPEDIDO.AsNoTracking().Where(r => r.CODIGOPEDIDO == codPedido && r.DATADELETE == null).ToList())
            {
                totalizacao.ValorTotalItensIncuindoGorjeta += item.ValorTotal;

                if (item.ICMSDESONDESCNF == (short)ICMSDesonDescNF.DescontaBaseCalculoICMS)
                {
                    // This deduction runs before the tip check, so it applies to tip items as well
                    // as to non-tip items.
                    totalizacao.ValorTotalItensNaoGorjetaDescIcmsDesonNF -= item.VALORICMSDESON.ToDecimal();
                    totalizacao.ValorTotalIcmsDeson += item.VALORICMSDESON.ToDecimal();
                }

                // An item enters the service base only if its product is marked "N" for exemption.
                // Combo and complement items also need their parent item's product marked "N". A
                // missing parent, detail or product makes the null-conditional chain null, which
                // keeps the item out.
                var validar = false;

                if (item.PRODUTODETALHE.PRODUTOS.ISENTOTAXASERVICO == "N")
                {
                    if (item.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.ItemCombo || item.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.Complemento)
                    {
                        if (item.ITEMPEDIDOPAI?.PRODUTODETALHE?.PRODUTOS?.ISENTOTAXASERVICO == "N")
                        {
                            validar = true;
                        }
                    }
                    else
                    {
                        validar = true;
                    }
                }
                if (validar)
                {
                    totalizacao.ValorBaseCalculoServico += item.ValorTotal;

                    totalizacao.ValorBaseCalculoServicoDescIcmsDesonNF += item.ValorTotal;

                    if (item.ICMSDESONDESCNF == (short)ICMSDesonDescNF.DescontaBaseCalculoICMS)
                    {
                        totalizacao.ValorBaseCalculoServicoDescIcmsDesonNF -= item.VALORICMSDESON.ToDecimal();
                    }
                }

                // The service-base decision above is made before this split, so a non-exempt tip
                // product still counts toward the service base. When tip items are disabled, every
                // item counts as non-tip.
                if (gorjetaConfig.HabilitaItemGorjeta)
                {
                    if (item.PRODUTODETALHE.CODIGOPRODUTO == gorjetaConfig.CodigoProdutoGorjeta || item.PRODUTODETALHE.CODIGOPRODUTO == gorjetaConfig.CodigoProdutoGorjetaExcedente)
                    {
                        totalizacao.ValorTotalItensGorjeta += item.ValorTotal;
                        continue;
                    }
                    else
                    {
                        totalizacao.ValorTotalItensNaoGorjeta += item.ValorTotal;
                        totalizacao.ValorTotalItensNaoGorjetaDescIcmsDesonNF += item.ValorTotal;
                    }
                }
                else
                {
                    totalizacao.ValorTotalItensNaoGorjeta += item.ValorTotal;
                    totalizacao.ValorTotalItensNaoGorjetaDescIcmsDesonNF += item.ValorTotal;

                }
            }
            return totalizacao;
        }

        /// <summary>
        /// Wraps TotalizarItensInternal. Any failure, including a null gorjetaConfig, is logged and
        /// returned as an unsuccessful response.
        /// </summary>
        public SingleResponse<TotalizacaoItens> TotalizarItens(int codPedido)
        {
            try
            {
                return new SingleResponse<TotalizacaoItens>(TotalizarItensInternal(codPedido));
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "Erro");
                return new SingleResponse<TotalizacaoItens>(ex);
            }
        }


        public SingleResponse<TaxaDesconto> SelecionarTaxasDescontos(int codPedido)
        {
            try
            {
                // This existence check turns a missing or deleted order into a
                // RuleValidationException with a message. Without it,
                // SelecionarTaxasDescontosInternal would fail with a null reference.
                var totalPedido = Db.PEDIDOS.Where(r => r.CODIGO == codPedido && r.DATADELETE == null).FirstOrDefault();
                if (totalPedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                return new SingleResponse<TaxaDesconto>(SelecionarTaxasDescontosInternal(codPedido));
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "Erro");
                return new SingleResponse<TaxaDesconto>(ex);
            }
        }

        /// <summary>
        /// Builds taxaCalculada from taxa through CopyPropertiesTo and recalculates amounts only
        /// when their percentage is above 0. Otherwise the stored TotalServico or TotalDesconto
        /// passes through unchanged. Service uses ValorBaseCalculoServico as its base. Discount
        /// uses ValorTotalItensNaoGorjeta, which leaves out tip items when tips are enabled.
        /// </summary>
        private TaxaDesconto CalcularTaxasDescontosInternal(TaxaDesconto taxa, TotalizacaoItens itens)
        {
            var taxaCalculada = new TaxaDesconto();
            taxa.CopyPropertiesTo(taxaCalculada);

            if (taxaCalculada.PercentualTaxaServico.GetValueOrDefault() > 0)
            {
                taxaCalculada.TotalServico = CalculoHelper.CalcularValor(itens.ValorBaseCalculoServico, taxaCalculada.PercentualTaxaServico.Value, taxaCalculada.TotalServico);
            }

            if (taxaCalculada.PercentualDesconto.GetValueOrDefault() > 0)
            {
                taxaCalculada.TotalDesconto = CalculoHelper.CalcularValor(itens.ValorTotalItensNaoGorjeta, taxaCalculada.PercentualDesconto.Value, taxaCalculada.TotalDesconto);
            }
            return taxaCalculada;
        }


        /// <summary>
        /// Recomputes service and discount from the stored percentages and live items, and returns
        /// the result without saving anything to the order.
        /// </summary>
        public SingleResponse<TaxaDesconto> CalcularTaxasDescontos(int codPedido, TaxaDesconto taxa)
        {
            try
            {
                var totalPedido = Db.PEDIDOS.Where(r => r.CODIGO == codPedido && r.DATADELETE == null).FirstOrDefault();
                if (totalPedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                var taxaAtual = SelecionarTaxasDescontosInternal(codPedido);
                var itens = TotalizarItensInternal(codPedido);

                return new SingleResponse<TaxaDesconto>(CalcularTaxasDescontosInternal(taxaAtual, itens));
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "Erro");
                return new SingleResponse<TaxaDesconto>(ex);
            }
        }

        /// <summary>
        /// Combines live item totals and the amount paid with the stored delivery, IVA, ICMS deson
        /// discount, service and discount values. Service and discount are returned as stored and
        /// are not recalculated here.
        /// </summary>
        public SingleResponse<TotalizacaoPedido> RetornarTotaisPedido(int codPedido)
        {
            var totalizacaoPedido = new TotalizacaoPedido();
            try
            {
                var pedido = Db.PEDIDOS.AsNoTracking().Where(r => r.CODIGO == codPedido && r.DATADELETE == null).FirstOrDefault();
                if (pedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                totalizacaoPedido.Itens = TotalizarItensInternal(codPedido);

                totalizacaoPedido.ValorTotalPago = CalcularTotalPago(codPedido);

                totalizacaoPedido.ValorTotalEntrega = pedido.VALORENTREGA;
                totalizacaoPedido.ValorTotalIva = pedido.VALORIVA.GetValueOrDefault();
                totalizacaoPedido.ValorTotalDescontoIcmsDeson = pedido.TOTALDESCONTOICMSDESON.GetValueOrDefault();

                var taxa = SelecionarTaxasDescontosInternal(codPedido);

                totalizacaoPedido.PercentualDesconto = taxa.PercentualDesconto;
                totalizacaoPedido.ValorTotalDesconto = taxa.TotalDesconto;
                totalizacaoPedido.PercentualServico = taxa.PercentualTaxaServico;
                totalizacaoPedido.ValorTotalServico = taxa.TotalServico;

                return new SingleResponse<TotalizacaoPedido>(totalizacaoPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "Erro");
                return new SingleResponse<TotalizacaoPedido>(ex);
            }
        }

        /// <summary>
        /// Find returns the tracked entity, so changes made by the caller are written by the next
        /// Db.SaveChanges. Closed orders are rejected before deleted ones, so an order that is both
        /// reports as finalized.
        /// </summary>
        private PEDIDOS SelecionarPedidoAlteracaoInternal(int codPedido)
        {
            var pedido = Db.PEDIDOS.Find(codPedido);
            if (pedido == null)
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

            if (pedido.DATAFECHAMENTO != null)
                throw new RuleValidationException($"Pedido {codPedido} está finalizado.");
            if (pedido.DATADELETE != null)
                throw new RuleValidationException($"Pedido {codPedido} está excluído.");

            return pedido;
        }

        /// <summary>
        /// Items and stored rates are read first. The tracked order is then loaded through
        /// SelecionarPedidoAlteracaoInternal, which rejects closed or deleted orders. For counter
        /// and delivery orders the service percentage is cleared, so TotalServico keeps its stored
        /// amount and a null percentage is saved. VALORTOTALITENS receives the non-tip total.
        /// </summary>
        public IExecutionResponse CalcularTotaisPedido(int codPedido)
        {
            IExecutionResponse response;
            try
            {
                var itensPedido = TotalizarItensInternal(codPedido);
                var taxaAtual = SelecionarTaxasDescontosInternal(codPedido);
                var pedido = SelecionarPedidoAlteracaoInternal(codPedido);
                if (pedido.RetornarTipo() == PedidosTipo.Balcao || pedido.RetornarTipo() == PedidosTipo.Delivery)
                {
                    // Balcão sempre não calcula serviço.
                    taxaAtual.PercentualTaxaServico = null;
                }
                var taxaCalculada = CalcularTaxasDescontosInternal(taxaAtual, itensPedido);

                pedido.VALORTOTALITENS = itensPedido.ValorTotalItensNaoGorjeta;

                pedido.PERCENTUALDESCONTO = taxaCalculada.PercentualDesconto;
                pedido.TOTALDESCONTO = taxaCalculada.TotalDesconto;
                pedido.PERCENTUALTAXASERVICO = taxaCalculada.PercentualTaxaServico;
                pedido.TOTALSERVICO = taxaCalculada.TotalServico;

                // Totals are saved before the IVA step. If the IVA configuration or calculation
                // fails afterwards, these values stay saved and the caller gets an error response.
                Db.SaveChanges();

                var configIva = srvConfiguracao.ObterConfiguracoesIva();
                if (!configIva.Success)
                {
                    throw new ResponseException(configIva);
                }

                if (configIva.Model.Ativo)
                {
                    // Runs only when IVA is active. An unsuccessful result is raised as
                    // ResponseException and ends up in the catch below.
                    response = srvCalculaduraFiscal.CalcularIva(codPedido);
                    if (!response.Success)
                    {
                        throw new ResponseException(response);
                    }
                }
                // Reaching this point means every step succeeded, so the IVA response is replaced
                // with a plain success.
                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            return response;
        }

        /// <summary>
        /// Reads only the stored totals that CalcularTotaisPedido last saved, and does not filter
        /// on DATADELETE, so deleted orders are still summarized.
        /// </summary>
        public SingleResponse<ResumoValoresPedido> SelecionarTotaisPedido(int codPedido)
        {
            try
            {
                var totalPedido = Db.PEDIDOS.AsNoTracking().Where(r => r.CODIGO == codPedido).FirstOrDefault();
                if (totalPedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                var resumo = new ResumoValoresPedido
                {
                    ValorItens = totalPedido.VALORTOTALITENS.GetValueOrDefault(),
                    ValorEntrega = totalPedido.VALORENTREGA,
                    ValorServico = totalPedido.TOTALSERVICO.GetValueOrDefault(),
                    ValorIva = totalPedido.VALORIVA.GetValueOrDefault(),
                    ValorDesconto = totalPedido.TOTALDESCONTO.GetValueOrDefault(),
                };

                // Example: items 100, service 10, delivery 5, IVA 0 and discount 15 give a total
                // of 100. With 60 paid, ValorRestantePagar is 40, and it goes negative when more
                // than the total has been paid.
                resumo.ValorTotal = resumo.ValorItens + resumo.ValorServico + resumo.ValorEntrega + resumo.ValorIva - resumo.ValorDesconto;

                resumo.ValorPago = CalcularTotalPago(codPedido);

                resumo.ValorRestantePagar = resumo.ValorTotal - resumo.ValorPago;
                return new SingleResponse<ResumoValoresPedido>(resumo);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Unlike the other wrappers, this one returns a fixed message instead of the
                // exception.
                return new SingleResponse<ResumoValoresPedido>(false, "Ocorreu um erro na seleção de totais do pedido.");
            }
        }

        /// <summary>
        /// Writes the caller's values to an open, non-deleted order exactly as given, including
        /// ValorEntrega, without recalculating them against the items.
        /// </summary>
        public IExecutionResponse AtualizarTaxasDescontos(int codPedido, TaxaDesconto taxaDesconto)
        {
            try
            {
                var pedido = SelecionarPedidoAlteracaoInternal(codPedido);

                pedido.TOTALDESCONTO = taxaDesconto.TotalDesconto;
                pedido.PERCENTUALDESCONTO = taxaDesconto.PercentualDesconto;
                pedido.TOTALSERVICO = taxaDesconto.TotalServico;
                pedido.PERCENTUALTAXASERVICO = taxaDesconto.PercentualTaxaServico;
                pedido.VALORENTREGA = taxaDesconto.ValorEntrega;

                Db.SaveChanges();

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Prorates the order's service charge over valor. When only a fixed service amount is
        /// stored, a percentage is derived from it and the current service base.
        /// </summary>
        public SingleResponse<decimal> CalcularTaxaServicoParcial(int codPedido, decimal valor)
        {
            try
            {
                var pedido = Db.PEDIDOS.AsNoTracking().Where(r => r.CODIGO == codPedido && r.DATADELETE == null).FirstOrDefault();
                if (pedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                decimal percentualServico = pedido.PERCENTUALTAXASERVICO.GetValueOrDefault();

                // A null TOTALSERVICO makes the lifted comparison false, so the percentage stays
                // 0. If totalization fails, the percentage also stays 0 and the result is 0.
                if (percentualServico == 0 && pedido.TOTALSERVICO > 0)
                {
                    var totalizacaoPedido = TotalizarItens(codPedido);
                    if (totalizacaoPedido.Success && totalizacaoPedido.Model != null)
                    {
                        percentualServico = CalculoHelper.CalcularPercentual(totalizacaoPedido.Model.ValorBaseCalculoServico, pedido.TOTALSERVICO.Value);
                    }
                }

                // The percentage is on a 0–100 scale. Example: valor 50 at 10 gives 50 × 0.10 = 5,
                // which Truncar keeps to 2 decimal places.
                return new SingleResponse<decimal>((valor * (percentualServico / 100)).Truncar(2));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }


        /// <summary>
        /// Same approach as CalcularTaxaServicoParcial, but for the discount. A percentage derived
        /// from a fixed discount uses ValorTotalItensNaoGorjeta, the same base used by
        /// CalcularTaxasDescontosInternal.
        /// </summary>
        public SingleResponse<decimal> CalcularValorDescontoParcial(int codPedido, decimal valor)
        {
            try
            {
                var pedido = Db.PEDIDOS.AsNoTracking().Where(r => r.CODIGO == codPedido && r.DATADELETE == null).FirstOrDefault();
                if (pedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                decimal percentualDesconto = pedido.PERCENTUALDESCONTO.GetValueOrDefault();

                // A null TOTALDESCONTO fails this comparison and leaves the percentage at 0.
                if (percentualDesconto == 0 && pedido.TOTALDESCONTO > 0)
                {

                    var totalizacaoPedido = TotalizarItens(codPedido);
                    if (totalizacaoPedido.Success && totalizacaoPedido.Model != null)
                    {
                        percentualDesconto = CalculoHelper.CalcularPercentual(totalizacaoPedido.Model.ValorTotalItensNaoGorjeta, pedido.TOTALDESCONTO.Value);
                    }
                }

                return new SingleResponse<decimal>((valor * (percentualDesconto / 100)).Truncar(2));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }

        #region Î
        public PedidoService() : base()
        {
        }

        public PedidoService(ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public PedidoService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }
        #endregion

        #region Inicialização
        /// <summary>
        /// Every collaborator shares Logger and Db with this service. The tip configuration is read
        /// once here and reused by every later totalization.
        /// </summary>
        public override void Inicializar()
        {
            srvDb = new DbService(Logger, this.Db);
            srvConfigNfce = new Consumer.Services.Config.ConfigNFCeService(Logger, this.Db);
            srvConfiguracao = new Consumer.Services.Config.ConfiguracaoService(Logger, this.Db);
            estSrv = new Consumer.Services.Estoque.EstoqueService(Logger, this.Db);
            srvFila = new Consumer.Services.FilaMensagem.FilaMensagemService(Logger, this.Db);
            srvContato = new Consumer.Services.Contato.ContatoService(Logger, this.Db);
            srvCalculaduraFiscal = new CalculadoraFiscalService(Logger, this.Db);
            srvLogGeral = new Consumer.Services.Geral.LogGeralService(Logger, this.Db);

            gorjetaConfig = srvConfigNfce.ObterConfigGorjeta();
        }
        #endregion
        #region Responses

        /// <summary>
        /// Returns the tracked order, or a null model when none matches. Deleted orders are
        /// included, since DATADELETE is not filtered.
        /// </summary>
        public SingleResponse<PEDIDOS> SelecionarPedido(int codigo)
        {
            return new SingleResponse<PEDIDOS>(Db.PEDIDOS.FirstOrDefault(r => r.CODIGO == codigo));
        }

        /// <summary>
        /// The no-tracking variant: changes made to the returned entity are not written by
        /// Db.SaveChanges.
        /// </summary>
        public SingleResponse<PEDIDOS> SelecionarPedidoSemRastreio(int codigo)
        {
            return new SingleResponse<PEDIDOS>(Db.PEDIDOS.Where(r => r.CODIGO == codigo).AsNoTracking().FirstOrDefault());
        }

        public SingleResponse<DELIVERY> SelecionarDelivery(int codigoPedido)
        {
            // Include loads the related PEDIDOS in the same query, and the returned delivery is
            // tracked.
            var delivery = Db.DELIVERY.Include(r => r.PEDIDOS).Where(r => r.CODIGOPEDIDO == codigoPedido).FirstOrDefault();
            return new SingleResponse<DELIVERY>(delivery);
        }

        public SingleResponse<DELIVERY> SelecionarDeliverySemRastreio(int codigoPedido)
        {
            // Not tracked and without Include, so PEDIDOS is not loaded by this query.
            var delivery = Db.DELIVERY.Where(r => r.CODIGOPEDIDO == codigoPedido).AsNoTracking().FirstOrDefault();
            return new SingleResponse<DELIVERY>(delivery);
        }
        #endregion
    }
}
