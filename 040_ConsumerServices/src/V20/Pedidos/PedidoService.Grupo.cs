/*
 * Changes the courier (CODIGOCOLABORADOR) assigned to an order and, through the group variant,
 * applies that change to the other orders that share its delivery group.
 * AtualizarColaboradorGrupoInterno looks up the group and calls AtualizarColaboradorInterno once
 * for each other order, using a parameter copy that turns the queue step on. Both methods turn
 * exceptions into a response object instead of letting them escape. The group loop therefore
 * passes each per-order result through ThrowWhenFalse before it moves on.
 */
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Infra;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using System;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    /// <summary>
    /// Métodos referentes ao entregador dos pedidos de entrega e de seus grupos de entrega
    /// </summary>
    public partial class PedidoService : ServiceUnit, IPedidoService
    {
        /// <summary>
        /// Returns true only when the courier actually changed on an order whose NUMERO is zero. In
        /// every other case, including an unchanged courier, the order is still saved and the
        /// result is false.
        /// </summary>
        private SingleResponse<bool> AtualizarColaboradorInterno(int codPedido, AtualizacaoColaboradorParam param)
        {
            SingleResponse<bool> response;
            bool entregaIndefinida = false;
            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido, true);

                // Atualiza para independente se é null ou não
                if (pedido.CODIGOCOLABORADOR != param.CodigoColaborador)
                {
                    pedido.CODIGOCOLABORADOR = param.CodigoColaborador;
                    if (pedido.NUMERO == 0) // Apenas delivery
                    {
                        entregaIndefinida = true;
                    }
                }

                // Modify runs even when no field changed, and it stays ahead of the queue and
                // notification steps below.
                Options.Unit.Pedido.Modify(pedido);
                //
                // Depois do ajuste no pedido porque acaba incluindo na fila de novo
                //
                if (entregaIndefinida)
                {
                    // The queue step needs both the flag and a courier code, so clearing the
                    // courier to null with InserirMensagem set skips it. The notification below
                    // can still run in that case.
                    if (param.InserirMensagem)
                    {
                        if (param.CodigoColaborador.HasValue)
                        {
                            srvComumPedido.GerenciarFilaEntregador(codPedido, param.CodigoColaborador.Value).ThrowWhenFalse();
                        }
                    }
                    if (param.InserirMensagemNotificacao)
                    {
                        var notificacaoParam = new MensagemNotificacaoParam()
                        {
                            Alteracao = AlteracoesPedido.Entregador,
                            OrigemOperacao = param.OrigemOperacao,
                            NomeEstacao = param.NomeEstacao,
                        };
                        srvComumPedido.CriarMensagemNotificacao(codPedido, notificacaoParam).ThrowWhenFalse();
                    }
                }

                response = new SingleResponse<bool>(entregaIndefinida);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                // The ResponseException already carries a response, which is reshaped to the bool
                // form so the caller sees the original failure details.
                response = ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }

            return response;
        }

        /// <summary>
        /// Both early exits report success with an explanatory text, so by the flag alone the
        /// caller cannot tell an order without a group from a completed group update.
        /// </summary>
        private IExecutionResponse AtualizarColaboradorGrupoInterno(int codPedido, AtualizacaoColaboradorParam param)
        {
            IExecutionResponse response;
            try
            {
                var codGrupo = Options.Unit.PedidoGrupoEntrega.SelecionarCodigoGrupoEntrega(codPedido);
                if (codGrupo == null)
                {
                    response = new SingleResponse<bool>(true, "Pedido não possui grupo de entrega");
                    return response;
                }

                var codPedidos = Options.Unit.PedidoGrupoEntrega.ListarCodigoPedido(codGrupo.Value);
                // A group of one holds only this order, so there is nothing to propagate. An empty
                // list is not caught here: it skips the loop and reaches the final success
                // message.
                if (codPedidos.Count() == 1)
                {
                    response = new SingleResponse<bool>(true, $"Grupo {codGrupo} possui apenas o pedido {codPedido}");
                    return response;
                }

                // InserirMensagem is forced on in paramCom rather than in param, so every other
                // order in the group gets the queue step whatever the caller asked.
                var paramCom = param.Clone();
                paramCom.InserirMensagem = true; // apenas para os demais pedidos do grupo
                foreach (var cod in codPedidos)
                {
                    // The caller already handled its own order. Each sibling goes through
                    // AtualizarColaboradorInterno, and ThrowWhenFalse on its response decides
                    // whether the loop reaches the next order.
                    if (cod == codPedido) continue;
                    AtualizarColaboradorInterno(cod, paramCom).ThrowWhenFalse();
                }

                var message = $"Os demais pedidos do grupo {codGrupo} também foram atualizados.";
                response = new ExecutionResponse(true, message);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                response = ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }

            return response;
        }
    }
}
