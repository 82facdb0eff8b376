/*
 * Closes, reopens and checks sale orders. Every method opens its own unit with UnitUtils.Create,
 * builds the services it needs from Factory on that unit, and calls Disconnect in finally, even
 * when creating the unit failed. Finalizar and Reabrir run their checks and reads before starting
 * a transaction, then chain writes in which ThrowWhenFalse turns any failed response into an
 * exception. DefinirStatusFechamento starts its transaction before any call. In these three
 * methods the finally block commits when the final response reports success and rolls back
 * otherwise. The remaining methods wrap one service call, logging exceptions and returning them as
 * failed responses.
 */
using System;
using System.Linq;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Abstractions.Data.V2;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Geral = Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.All;
using Resources = Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.Services.V20.Pedidos.Extensoes;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService : HubService, IVendaHubService
    {
        /// <summary>
        /// Finalizes an order. Validation, the value check and the type lookup run first, outside
        /// any transaction. Then one transaction applies, in order: the fiado entry, fidelidade
        /// points, the fiscal tag and document, gorjeta, the delivery status, the finalization
        /// itself, the queue and the notification. The returned model carries only
        /// PontuouFidelidade.
        /// </summary>
        public SingleResponse<FinalizacaoVendaResp> Finalizar(int codPedido, FinalizacaoVendaParam param)
        {
            SingleResponse<FinalizacaoVendaResp> response = null;
            PedidosTipo tipo;
            // Stays null unless the sale is paid as fiado, and in that case ValidarValoresInternal
            // receives null.
            decimal? faltante = null;
            // Stays null until StartTransaction runs. A failure in the checks before it therefore
            // skips both commit and rollback in finally.
            string transaction = null;
            IUnitOptions options = null;
            try
            {
                FinalizacaoVendaResp model = new FinalizacaoVendaResp();
                ValidacaoFinalizacaoParam valParam = new ValidacaoFinalizacaoParam { Origem = param.OrigemOperacao };

                options = UnitUtils.Create(Logger, DbSettings);
                var service = Factory.CriarPedidoService(options);
                var delivery = Factory.CriarDeliveryService(options);
                var item = Factory.CriarItemPedidoService(options);
                var contaCorrente = Factory.CriarContaCorrenteService(options);
                var fidelidade = Factory.CriarFidelidadeService(options);
                var comum = Factory.CriarComumPedidoService(options);
                Factory.CriarValidacaoService(options);

                // Rejected orders stop here, before the transaction starts, so nothing has been
                // written when the catch blocks build the failure response.
                ValidarFinalizacaoInternal(options, codPedido, valParam)
                    .ThrowWhenFalse();

                if (param.Fiado != null)
                    faltante = param.Fiado.ValorFaltante;

                // For a fiado sale, the amount still owed is passed along so the value check can
                // account for it.
                ValidarValoresInternal(options, codPedido, faltante)
                    .ThrowWhenFalse();

                // The type is read once and reused later to decide the delivery status update and
                // to tag the notification.
                var pedidoTipo = service.SelecionarTipo(codPedido);
                pedidoTipo.ThrowWhenFalse();
                tipo = pedidoTipo.Model;

                // Every write from here on shares this transaction. A failure in any later step
                // rolls back all earlier ones, including the fiado entry and the fidelidade
                // points.
                transaction = options.Unit.StartTransaction();

                if (param.Fiado != null)
                {
                    // Atribui o cliente na tabela de pedido
                    service.AtribuirFiado(codPedido, param.Fiado.CodigoCliente)
                        .ThrowWhenFalse();

                    // Lança somente a parcial selecionada
                    contaCorrente.LancarPedido(codPedido, param.Fiado)
                        .ThrowWhenFalse();
                }

                // The fidelidade result is copied into the returned model, so callers learn
                // whether the order earned points.
                var fidelidadeResp = fidelidade.PontuarFidelidade(codPedido);
                fidelidadeResp.ThrowWhenFalse();
                model.PontuouFidelidade = fidelidadeResp.Model;

                // Fiscal settings are read at call time from ConfiguracaoFlyweight. No tag or
                // document is written when the fiscal config is inactive.
                var fiscalConfig = ConfiguracaoFlyweight.GetFiscalConfig();

                if (fiscalConfig.Ativo)
                {
                    // The tag is applied only to orders finalized from FrenteLojaDot, and only
                    // while fiscal config is active.
                    if (param.OrigemOperacao == OrigemOperacao.FrenteLojaDot)
                        service.AtribuirTag(codPedido, "M-CP")
                            .ThrowWhenFalse();

                    if (fiscalConfig.GravarDocumento)
                        service.AtribuirDocumento(codPedido)
                            .ThrowWhenFalse();
                }

                // The gorjeta item is added before service.Finalizar runs, inside the same
                // transaction, so it rolls back with the rest on failure.
                if (ConfiguracaoFlyweight.GetGorjetaConfig().Ativo == true)
                {
                    item.AdicionarGorjeta(codPedido)
                        .ThrowWhenFalse();
                }


                // The delivery status is set to "F" only for orders of type P, and only when the
                // caller asks for it through FinalizarStatusDelivery.
                if (tipo == PedidosTipo.P && param.FinalizarStatusDelivery)
                {
                    var status = new AtualizacaoStatusParam("F");
                    // The source label records that this update came from Finalizar.
                    status.RotuloOrigem = FileExtensions.FormatSource("Finalizar");
                    delivery.AtualizarStatus(codPedido, status)
                        .ThrowWhenFalse();
                }

                // The order is finalized only after the fiado, fidelidade, fiscal, gorjeta and
                // delivery steps have succeeded.
                service.Finalizar(codPedido, param.FinalizacaoPedido)
                    .ThrowWhenFalse();

                comum.GerenciarFilaFinalizacao(codPedido)
                    .ThrowWhenFalse();

                if (param.InserirMensagemNotificacao)
                {
                    // The notification is marked as a Finalizacao change and tagged with the order
                    // type read before the transaction.
                    var msgNotificacaoParam = param.CriarMensagemNotificacao(AlteracoesPedido.Finalizacao);
                    msgNotificacaoParam.Tipo = tipo;
                    comum.CriarMensagemNotificacao(codPedido, msgNotificacaoParam)
                        .ThrowWhenFalse();
                }

                // When GerarExcecao is set, GerarExcecaoInternal runs after all writes. Any
                // exception it raises lands in the catch blocks, so finally rolls the transaction
                // back.
                if (param.GerarExcecao)
                    GerarExcecaoInternal();

                // The success response is only built here, after every step, so commit depends on
                // reaching this line.
                response = new SingleResponse<FinalizacaoVendaResp>(true, Resources.Services.PedidoServiceRes.PedidoFinalizadoComSucesso, model);
            }
            catch (ResponseException ex)
            {
                // The failed response carried by the exception is logged and converted to this
                // method's response type, so its success flag and messages are kept.
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<FinalizacaoVendaResp>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Any other exception is logged and wrapped as a failed response, which makes
                // finally roll back.
                response = new SingleResponse<FinalizacaoVendaResp>(ex);
            }
            finally
            {
                // Both catch blocks assign response, so it is set here whenever a transaction was
                // started.
                if (transaction is not null)
                {
                    if (response.Success)
                        options.Unit.CommitTransaction(transaction);
                    else
                        options.Unit.RollbackTransaction(transaction);
                }

                // Disconnect runs in every outcome. The null-conditional covers a failure inside
                // UnitUtils.Create.
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Reopens a finished order by undoing what Finalizar applied. After the checks, one
        /// transaction removes the gorjeta, reverses the fiado entry, reopens the order, moves a
        /// type P order back to delivery status "A", writes a general log entry and optionally a
        /// notification.
        /// </summary>
        public IExecutionResponse Reabrir(int codPedido, ReabrirVendaParam param)
        {
            IExecutionResponse response = null;
            PedidoDto pedido;
            string transaction = null;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarPedidoService(options);
                var item = Factory.CriarItemPedidoService(options);
                var pagamento = Factory.CriarPagamentoService(options);
                var contaCorrente = Factory.CriarContaCorrenteService(options);
                var comum = Factory.CriarComumPedidoService(options);
                var delivery = Factory.CriarDeliveryService(options);
                var logGeral = Factory.CriarLogGeralService(options);

                // Validation runs before any read or write. Its failure surfaces through
                // ThrowWhenFalse and the catch blocks.
                ValidarReaberturaInternal(options, codPedido)
                    .ThrowWhenFalse();

                var listPagamentoResponse = pagamento.SelecionarCodigosPedido(codPedido, true);
                listPagamentoResponse.ThrowWhenFalse();

                // The cashier check applies only when the order has payment codes. An order with
                // no payments skips it and can be reopened regardless of cashier state.
                if (listPagamentoResponse.Model.Count() > 0)
                {
                    var caixaOpenResponse = pagamento.VerificarCaixaAbertoPedido(codPedido);
                    caixaOpenResponse.ThrowWhenFalse();

                    // If the cashier where the payment was recorded is already closed, the
                    // exception ends the method before the transaction starts, so nothing is
                    // written.
                    if (!caixaOpenResponse.Model)
                        throw new RuleValidationException("O caixa no qual foi registrado esse pedido já foi fechado! Não é possível reabrir o pedido!");
                }

                // The order is loaded before the transaction. Its CodigoContatoFiado and TipoEnum
                // decide which undo steps run later.
                var pedidoResponse = service.Selecionar(codPedido);
                pedidoResponse.ThrowWhenFalse();
                pedido = pedidoResponse.Model;

                transaction = options.Unit.StartTransaction();

                // Mirrors the gorjeta step in Finalizar and depends on the same setting. If the
                // setting was switched off after finalization, the gorjeta is not removed here.
                if (ConfiguracaoFlyweight.GetGorjetaConfig().Ativo == true)
                {
                    // Remove gorjeta já aplicada ao pedido
                    item.RemoverGorjeta(codPedido)
                        .ThrowWhenFalse();
                }

                // The reversal runs only for orders that have a fiado contact recorded, matching
                // orders where Finalizar ran AtribuirFiado.
                if (pedido.CodigoContatoFiado != null)
                {
                    // Estorna o lançamento na conta corrente do cliente
                    contaCorrente.EstornarPedido(codPedido, param)
                       .ThrowWhenFalse();
                }


                // Retira o pedido do caixa
                service.Reabrir(codPedido)
                    .ThrowWhenFalse();

                // Unlike Finalizar, this status change has no caller flag: every type P order goes
                // back to "A" on reopening.
                if (pedido.TipoEnum == PedidosTipo.P)
                {
                    var atualizacaoStatus = new AtualizacaoStatusParam("A");
                    atualizacaoStatus.RotuloOrigem = FileExtensions.FormatSource("Reabrir");
                    delivery.AtualizarStatus(codPedido, atualizacaoStatus)
                        .ThrowWhenFalse();
                }

                // Records the reopening against the order code along with the user from the
                // parameters, inside the same transaction, so the log entry rolls back if a later
                // step fails.
                var logGeralParam = new NovoLogParam
                {
                    Origem = "Pedido",
                    CodigoOrigem = codPedido,
                    Descricao = "Reabertura",
                    CodigoUsuario = param.CodigoUsuario
                };

                logGeral.Criar(logGeralParam)
                    .ThrowWhenFalse();

                if (param.InserirMensagemNotificacao)
                {
                    // The notification is tagged with the type taken from the loaded order.
                    var msgNotificacaoParam = param.CriarMensagemNotificacao(AlteracoesPedido.Finalizacao);
                    msgNotificacaoParam.Tipo = pedido.TipoEnum;
                    comum.CriarMensagemNotificacao(codPedido, msgNotificacaoParam)
                        .ThrowWhenFalse();
                }

                if (param.GerarExcecao)
                    GerarExcecaoInternal();

                response = new ExecutionResponse(true, "Pedido reaberto com sucesso!");
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                // Failures are returned as a SingleResponse of FinalizacaoVendaResp through the
                // IExecutionResponse return type. Callers should read only the success state and
                // messages.
                response = ex.Response.ToSingleResponse<FinalizacaoVendaResp>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<FinalizacaoVendaResp>(ex);
            }
            finally
            {
                if (transaction is not null)
                {
                    // A success response commits the reopening. A failure from any step after
                    // StartTransaction rolls back all of them together.
                    if (response.Success)
                        options.Unit.CommitTransaction(transaction);
                    else
                        options.Unit.RollbackTransaction(transaction);
                }

                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Passes through the campaign service's list of integer codes. No transaction is opened
        /// because nothing is written.
        /// </summary>
        public ListResponse<int> SelecionarCampanhaAtiva()
        {
            ListResponse<int> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarCampanhaService(options);
                response = service.SelecionarCampanhaAtiva();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Each of these list methods forwards the order code to the item service and returns its
        /// list as it is. Exceptions are logged and turned into failed responses.
        /// </summary>
        public ListResponse<int> SelecionarItensImpressos(int codPedido)
        {
            ListResponse<int> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarItemPedidoService(options);
                response = service.SelecionarItensImpressos(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        public ListResponse<int> SelecionarItensPrincipais(int codPedido)
        {
            ListResponse<int> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarItemPedidoService(options);
                response = service.SelecionarItensPrincipais(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        public ListResponse<int> SelecionarItensPrincipaisTotalNulo(int codPedido)
        {
            ListResponse<int> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarItemPedidoService(options);
                response = service.SelecionarItensPrincipaisTotalNulo(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Decides whether an item cancellation needs a printed notice. If the item was printed and
        /// the pedido config disables ImprimeCupomCancelamento, the result is replaced with a
        /// response built from false. Failures and unprinted items pass through unchanged. For
        /// example, a printed item with the setting off returns the false response, and with the
        /// setting on returns the service result.
        /// </summary>
        public SingleResponse<bool> VerificarCancelamentoImpressaoItem(int codPedidoItem)
        {
            SingleResponse<bool> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarItemPedidoService(options);
                response = service.VerificarItemImpresso(codPedidoItem);

                // Model is read only after Success is confirmed, so a failed lookup is never
                // mistaken for an unprinted item.
                if (response.Success && response.Model)
                {
                    if (!(ConfiguracaoFlyweight.GetPedidoConfig().ImprimeCupomCancelamento))
                        response = new SingleResponse<bool>(false);
                }

            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Same lookup as above without the configuration filter, so a printed item is reported as
        /// printed whatever the coupon setting.
        /// </summary>
        public SingleResponse<bool> VerificarItemImpresso(int codPedidoItem)
        {
            SingleResponse<bool> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarItemPedidoService(options);
                response = service.VerificarItemImpresso(codPedidoItem);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Forwards to the order service. The item variant below does the same through the item
        /// service using an item code.
        /// </summary>
        public SingleResponse<OperacaoPermitidaPedido> VerificarOperacaoPermitida(int codPedido)
        {
            SingleResponse<OperacaoPermitidaPedido> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarPedidoService(options);
                response = service.VerificarOperacaoPermitida(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<OperacaoPermitidaPedido>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        public SingleResponse<OperacaoPermitidaItem> VerificarOperacaoPermitidaItem(int codPedidoItem)
        {
            SingleResponse<OperacaoPermitidaItem> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarItemPedidoService(options);
                response = service.VerificarOperacaoPermitida(codPedidoItem);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<OperacaoPermitidaItem>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        public SingleResponse<bool> VerificarAtivo(int codPedido)
        {
            SingleResponse<bool> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarPedidoService(options);
                response = service.VerificarAtivo(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Returns the item service's count of items on printed fichas for the order, without
        /// changes.
        /// </summary>
        public SingleResponse<ItemFichaImpressa> RetornarQuantidadeItensFichas(int codPedido)
        {
            SingleResponse<ItemFichaImpressa> response;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarItemPedidoService(options);
                response = service.RetornarQuantidadeItensFichas(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<ItemFichaImpressa>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Sets the closing status of an order. When asked, it also refreshes the order values and
        /// adds a notification. All steps share one transaction started before the first call, so a
        /// failed value update also undoes the status change.
        /// </summary>
        public IExecutionResponse DefinirStatusFechamento(int codPedido, DefinicaoStatusFechamentoParam param)
        {
            IExecutionResponse response = null;
            string transaction = null;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarPedidoService(options);
                var comum = Factory.CriarComumPedidoService(options);

                transaction = options.Unit.StartTransaction();

                service.DefinirStatusFechamento(codPedido, param)
                    .ThrowWhenFalse();

                // Values are recalculated only after the new status is stored and before the
                // notification, within the same transaction.
                if (param.AtualizarValores)
                {
                    // Atualiza o valor do pedido antes do lançamento de pagamento
                    service.AtualizarValores(codPedido)
                        .ThrowWhenFalse();
                }

                if (param.InserirMensagemNotificacao)
                {
                    // The notification is tagged as a StatusFechamentoAlterado change. Unlike
                    // Finalizar and Reabrir, no order type is set on it.
                    var msgNotificacaoParam = param.CriarMensagemNotificacao(AlteracoesPedido.StatusFechamentoAlterado);
                    comum.CriarMensagemNotificacao(codPedido, msgNotificacaoParam)
                        .ThrowWhenFalse();
                }

                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }
            finally
            {
                if (transaction is not null)
                {
                    // This finally also checks response for null before reading Success. Any
                    // non-success result rolls back the status change.
                    if (response is not null && response.Success)
                        options.Unit.CommitTransaction(transaction);
                    else
                        options.Unit.RollbackTransaction(transaction);
                }

                options?.Disconnect();
            }

            return response;
        }
    }
}
