/*
 * Applies a status change to a delivery record and can spread it to the other orders that share
 * its delivery group. AtualizarStatus is the public entry point. It updates the requested order
 * through AtualizarStatusPedidoInterno. When that call reports a real change and the status is
 * 'S', it calls AtualizarStatusGrupoPedidoInterno, which runs the same internal method on each
 * sibling order with the same parameters. The per-order step stamps a milestone time the first
 * time each status is reached and saves the record. On a real change it can also queue status and
 * online-order messages. Each layer catches its own exceptions and returns a response object, and
 * the callers call ThrowWhenFalse on those responses.
 */
using System;
using System.Linq;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.Services.V20.Geral.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;

namespace Consumer.Services.V20.Pedidos
{
    public partial class DeliveryService
    {
        /// <summary>
        /// Returns Model = true only when the stored STATUS differed from param.Status. The record
        /// is saved either way. Repeating the current status still fills any empty milestone field,
        /// but it reports false and skips every queue step below.
        /// </summary>
        private SingleResponse<bool> AtualizarStatusPedidoInterno(int codPedido, AtualizacaoStatusParam param)
        {
            SingleResponse<bool> response;
            bool modified = false;
            DateTime momento;
            bool sendToBot = false;

            try
            {
                // A missing delivery row becomes a RuleValidationException, which the
                // ResponseException catch below turns into a failed response.
                var pedidosDelivery = Options.Unit.Delivery.Find(codPedido);
                if (pedidosDelivery is null)
                {
                    throw new RuleValidationException(String.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                var savedStatus = pedidosDelivery.STATUS;

                // C# string == is an ordinal, case-sensitive comparison, so "p" against a stored
                // "P" counts as a change.
                if (savedStatus != param.Status)
                {
                    modified = true;
                    pedidosDelivery.STATUS = param.Status;
                }

                // momento is the single time value used by whichever milestone field the new
                // status fills below.
                if (param.Momento.HasValue)
                {
                    momento = param.Momento.Value;
                }
                else
                {
                    momento = Options.Unit.Db.ObterDataHoraServidor();
                }

                Logger?.WriteAlert(String.Format("Pedido: {0} - Status: {1} - Momento: {2}", codPedido, param.Status, momento));

                // The branches test the status now on the entity, after the assignment above. Each
                // milestone field is written only while empty, so re-entering a status keeps the
                // time it was first reached. Statuses other than P, A, S and F touch no timestamp
                // and leave sendToBot false.
                if (pedidosDelivery.STATUS == "P") // PREPARANDO
                {
                    if (!pedidosDelivery.PREPAROINICIADOEM.HasValue)
                        pedidosDelivery.PREPAROINICIADOEM = momento;
                }
                else if (pedidosDelivery.STATUS == "A") // PRONTO PARA RETIRADA
                {
                    if (!pedidosDelivery.PRONTOPARARETIRADAEM.HasValue)
                        pedidosDelivery.PRONTOPARARETIRADAEM = momento;

                    // For 'A' the bot is notified only when the delivery type is not Entregador. A
                    // null type compares as 0 through GetValueOrDefault.
                    if (pedidosDelivery.CODIGOTIPOENTREGA.GetValueOrDefault() != (int)EntregaTipos.Entregador)
                        sendToBot = true;
                }
                else if (pedidosDelivery.STATUS == "S") // SAIU PARA ENTREGA
                {
                    if (!pedidosDelivery.SAIUENTREGAEM.HasValue)
                        pedidosDelivery.SAIUENTREGAEM = momento;

                    // For 'S' the rule is reversed: only Entregador deliveries notify the bot. So
                    // an Entregador order reaches the bot at 'S' but not at 'A', and any other
                    // type reaches it at 'A' but not at 'S'.
                    if (pedidosDelivery.CODIGOTIPOENTREGA.GetValueOrDefault() == (int)EntregaTipos.Entregador)
                        sendToBot = true;
                }
                else if (pedidosDelivery.STATUS == "F") // FINALIZADO/ENTREGUE
                {
                    if (!pedidosDelivery.ENTREGUEEM.HasValue)
                        pedidosDelivery.ENTREGUEEM = momento;

                    // Every finished order ('F') notifies the bot, whatever its delivery type.
                    sendToBot = true;
                }

                // Runs even when the status is unchanged, so timestamps filled above are still
                // stored.
                Options.Unit.Delivery.Modify(pedidosDelivery);

                if (modified)
                {
                    var msg = String.Format(PedidoServiceRes.StatusPedidoAtualizadoComSucesso, codPedido, param.Status);
                    Logger?.WriteInfo(msg + "Origem: " + param.RotuloOrigem);

                    // The caller chooses through InserirMensagem whether the status change goes
                    // into the status message queue.
                    if (param.InserirMensagem)
                    {
                        // Atualiza na tabela de fila de mensagens de status
                        srvComumPedido.GerenciarFilaStatus(codPedido, param.Status).ThrowWhenFalse();
                    }

                    // Online reporting needs the PEDIDOS navigation to be loaded and an origin
                    // code that VerificarPedidoOnline accepts. The bot entry is added only after
                    // the online report, so an order that is not online never reaches the bot from
                    // here.
                    if (pedidosDelivery.PEDIDOS is not null && VerificarPedidoOnline(pedidosDelivery.PEDIDOS.CODIGOPEDIDOORIGEM))
                    {
                        srvFilaMensagem.ReportarEnvioPedidoOnline(codPedido).ThrowWhenFalse();

                        if (sendToBot)
                        {
                            srvFilaMensagem.InserirBotStatus(codPedido, pedidosDelivery.STATUS).ThrowWhenFalse();
                        }
                    }
                }

                response = new SingleResponse<bool>() { Model = modified };
            }
            catch (ResponseException e)
            {
                // A ResponseException keeps its original response, converted to the bool response
                // type. Any other exception is wrapped in a new failed response.
                Logger?.WriteException(e);
                response = e.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }

            return response;
        }

        /// <summary>
        /// Applies the same status to every other order in the requesting order's delivery group.
        /// Both early exits count as success: the order has no group, or the group has a single
        /// member. Example: group 12 holding orders 5, 6 and 7, called for 6, updates 5 and then 7.
        /// A failure on 5 stops the loop before 7.
        /// </summary>
        private IExecutionResponse AtualizarStatusGrupoPedidoInterno(int codPedido, AtualizacaoStatusParam param)
        {
            IExecutionResponse response;

            try
            {
                var codGrupoEntrega = Options.Unit.PedidoGrupoEntrega.SelecionarCodigoGrupoEntrega(codPedido);
                if (!codGrupoEntrega.HasValue)
                {
                    response = new SingleResponse<bool>(true, "Pedido não possui grupo de entrega");
                    return response;
                }

                var codigosPedidos = Options.Unit.PedidoGrupoEntrega.ListarCodigoPedido(codGrupoEntrega.Value);
                // With only one member there is no other order to update, so the method returns
                // success and does nothing.
                if (codigosPedidos.Count() == 1)
                {
                    response = new SingleResponse<bool>(true, $"Grupo {codGrupoEntrega} possui apenas o pedido {codPedido}");
                    return response;
                }

                foreach (var cod in codigosPedidos)
                {
                    // The requesting order is skipped because AtualizarStatus has already updated
                    // it. Sibling updates call the internal method directly, so they never trigger
                    // another group pass.
                    if (cod != codPedido)
                        AtualizarStatusPedidoInterno(cod, param).ThrowWhenFalse();
                }

                var msg = $"Os demais pedidos do grupo {codGrupoEntrega} também foram atualizados.";
                response = new ExecutionResponse(true, msg);
            }
            catch (ResponseException e)
            {
                Logger?.WriteException(e);
                response = e.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }

            return response;
        }

        /// <summary>
        /// Builds one of two messages: PedidoXStatus when the status really changed, and
        /// StatusPedidoAtualizadoComSucesso when it already had the requested value.
        /// </summary>
        public IExecutionResponse AtualizarStatus(int codPedido, AtualizacaoStatusParam param)
        {
            IExecutionResponse response;
            try
            {
                var statusPedido = AtualizarStatusPedidoInterno(codPedido, param);
                statusPedido.ThrowWhenFalse();

                string message;
                if (statusPedido.Model)
                {
                    // Group propagation needs all three conditions: a real change, an active smart
                    // delivery setting and the new status 'S'. Example: an order set to 'P' with
                    // the setting on updates only itself.
                    if (ConfiguracaoFlyweight.GetSmartDeliveryConfig(false).Ativo && param.Status == "S")
                    {
                        AtualizarStatusGrupoPedidoInterno(codPedido, param).ThrowWhenFalse();
                    }

                    message = String.Format(PedidoServiceRes.PedidoXStatus, codPedido, param.Status);
                }
                else
                {
                    message = String.Format(PedidoServiceRes.StatusPedidoAtualizadoComSucesso, codPedido, param.Status);
                }

                response = new ExecutionResponse(true, message);
            }
            catch (ResponseException ex)
            {
                // A ResponseException's response is logged and returned unchanged, including its
                // error details.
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
    }
}
