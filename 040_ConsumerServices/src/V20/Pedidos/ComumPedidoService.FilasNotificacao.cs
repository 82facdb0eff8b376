/*
 * Queues delivery-app and partner-API messages for an order after the validation service decides
 * whether the order, and in one case the courier, qualifies. Each method follows the same path. It
 * asks srvValidacao for a response whose bool Model says whether to go on, then hands the order to
 * srvFilaMensagem. When Model is false nothing is queued, and an empty ExecutionResponse is still
 * returned. A ResponseException is logged and its carried Response returned, and any other
 * exception is logged and wrapped in a new ExecutionResponse, so none of these methods throws to
 * its caller.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.Services.V20.Geral.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ComumPedidoService
    {
        /// <summary>
        /// Queues the order on the send queue only when EnviarPedidoAppEntregador reports it
        /// eligible. An ineligible order still gets a fresh ExecutionResponse.
        /// </summary>
        public IExecutionResponse GerenciarFilaEnvio(int codPedido)
        {
            try
            {
                var aptoEnvio = srvValidacao.EnviarPedidoAppEntregador(codPedido);
                // The validation response goes through ThrowWhenFalse before its Model is read.
                // Any ResponseException raised here reaches the handler below, and its Response
                // becomes the result.
                ExecutionResponseExtensions.ThrowWhenFalse(aptoEnvio);

                if (aptoEnvio.Model)
                {
                    ExecutionResponseExtensions.ThrowWhenFalse(
                        srvFilaMensagem.InserirPedidoEnvio(codPedido));
                }

                return new ExecutionResponse();
            }
            catch(ResponseException rex)
            {
                // Logger? skips logging when no logger is set. The response carried by the
                // exception is returned to the caller as is.
                Logger?.WriteResponse(rex.Response);

                return rex.Response;
            }
            catch(Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// There are two gates in order: the order must pass the delivery-app check, and only then
        /// is codColaborador validated. The queue entry is added only when both Model flags are
        /// true. codColaborador is used for validation and the log line, and is not passed to
        /// InserirPedidoEntregador.
        /// </summary>
        public IExecutionResponse GerenciarFilaEntregador(int codPedido, int codColaborador)
        {
            try
            {
                var aptoEnvio = srvValidacao.EnviarPedidoAppEntregador(codPedido);
                ExecutionResponseExtensions.ThrowWhenFalse(aptoEnvio);

                if (aptoEnvio.Model)
                {
                    var aptoEntregador = srvValidacao.ValidarEntregadorAppEntregador(codColaborador);
                    ExecutionResponseExtensions.ThrowWhenFalse(aptoEntregador);

                    if (aptoEntregador.Model)
                    {
                        ExecutionResponseExtensions.ThrowWhenFalse(
                            srvFilaMensagem.InserirPedidoEntregador(codPedido));
                    }
                }

                return new ExecutionResponse();
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);
                // On the ResponseException path only, an info line names the order and the
                // courier, so the failed assignment can be traced.
                Logger?.WriteInfo($"Não foi possível atribuir o pedido {codPedido} para o entregador {codColaborador}");
                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Inserts the send entry and then the courier entry for an eligible order. If the courier
        /// insertion fails, the send entry has already been queued and the failure response is
        /// returned.
        /// </summary>
        public IExecutionResponse GerenciarFilaEnvioComEntregadorAtual(int codPedido)
        {
            try
            {
                var aptoEnvio = srvValidacao.EnviarPedidoAppEntregador(codPedido);
                ExecutionResponseExtensions.ThrowWhenFalse(aptoEnvio);

                if (aptoEnvio.Model)
                {
                    ExecutionResponseExtensions.ThrowWhenFalse(
                        srvFilaMensagem.InserirPedidoEnvio(codPedido));

                    ExecutionResponseExtensions.ThrowWhenFalse(
                        srvFilaMensagem.InserirPedidoEntregador(codPedido));
                }

                return new ExecutionResponse();
            }
            catch (RuleValidationException rvex)
            {
                // A RuleValidationException is logged as an alert. It becomes a failure response
                // carrying its message, not an exception-wrapped response.
                Logger?.WriteAlert(rvex.Message);

                return new ExecutionResponse(false, rvex.Message);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);

                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Uses the same gate as GerenciarFilaEnvio, and status is forwarded as given to
        /// InserirPedidoStatus.
        /// </summary>
        public IExecutionResponse GerenciarFilaStatus(int codPedido, String status)
        {
            try
            {
                var aptoEnvio = srvValidacao.EnviarPedidoAppEntregador(codPedido);
                ExecutionResponseExtensions.ThrowWhenFalse(aptoEnvio);

                if (aptoEnvio.Model)
                {
                    ExecutionResponseExtensions.ThrowWhenFalse(
                        srvFilaMensagem.InserirPedidoStatus(codPedido, status));
                }

                return new ExecutionResponse();
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);

                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }


        public IExecutionResponse GerenciarFilaFinalizacao(int codPedido)
        {
            try
            {
                // Gated by EnviarPedidoApiParceiro instead of the delivery-app check. The report
                // uses TiposMudancaPedidoFila.Finalizado and a null reason, the slot that the
                // cancellation method fills with motivo.
                var aptoEnvio = srvValidacao.EnviarPedidoApiParceiro(codPedido);
                ExecutionResponseExtensions.ThrowWhenFalse(aptoEnvio);

                if (aptoEnvio.Model)
                {
                    ExecutionResponseExtensions.ThrowWhenFalse(
                        srvFilaMensagem.ReportarFinalizacaoPedidoOnline(codPedido, TiposMudancaPedidoFila.Finalizado, null));
                }

                return new ExecutionResponse();
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);

                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Runs two separate checks. FinalizarPedidoAppEntregador decides whether the cancellation
        /// is queued for the app, then EnviarPedidoApiParceiro decides whether it is reported to
        /// the partner API with motivo. Either, both or neither may apply, and an exception in the
        /// app step skips the partner step.
        /// </summary>
        public IExecutionResponse GerenciarFilaCancelamentoPedido(int codPedido, String motivo)
        {
            try
            {
                var aptoEnvioApp = srvValidacao.FinalizarPedidoAppEntregador(codPedido);
                ExecutionResponseExtensions.ThrowWhenFalse(aptoEnvioApp);

                if (aptoEnvioApp.Model)
                {
                    ExecutionResponseExtensions.ThrowWhenFalse(
                        srvFilaMensagem.InserirPedidoCancelamento(codPedido));
                }

                var aptoEnvioApi = srvValidacao.EnviarPedidoApiParceiro(codPedido);
                ExecutionResponseExtensions.ThrowWhenFalse(aptoEnvioApi);


                if (aptoEnvioApi.Model)
                {

                    ExecutionResponseExtensions.ThrowWhenFalse(
                        srvFilaMensagem.ReportarFinalizacaoPedidoOnline(codPedido, TiposMudancaPedidoFila.Cancelado, motivo));
                }

                return new ExecutionResponse();
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);

                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }
    }
}
