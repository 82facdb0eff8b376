/*
 * Pushes orders onto the message queues. SolicitarEnvioPedidoFila checks the order's DELIVERY
 * status and forwards orders with status P, A or S to SolicitarEnvioPedidosFila. For each order,
 * that method reports a send to srvFila when the driver-app configuration is active and the
 * delivery type is Entregador. Separately, it reports an online-order change when the order origin
 * is 4, 6 or 7. Queue failures are logged, not thrown.
 */
using System;
using System.Linq;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Extensions;
using System.Collections.Generic;
using System.Data.Entity;
using Consumer.Services.FilaMensagem;
using Consumer.Services.V20;
using Consumer.CommonObjects.Responses;
using Consumer.Core.Json;
using Consumer.Utils.Extensions.Logging;
using Consumer.Services.Config;
using Consumer.Services.Infra.Configuracao.API;
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Services.Geral;

namespace Consumer.Services.Pedido
{
    /// <summary>
    /// Reune uma série de operações para manipulação de Pedido
    /// </summary>
    public partial class PedidoService
    {
        private bool VerificarPedidoOnline(int codigoPedidoOrigem)
        {
            // Only origin codes 4, 6 and 7 send an order to the online-order queue; any other code
            // returns false.
            return codigoPedidoOrigem.In(new[] { 4, 6, 7 });
        }

        /// <summary>
        /// Solicita o envio de um <see cref="Pedido"/> delivery para a fila
        /// </summary>
        /// <param name="codPedido"></param>
        public IExecutionResponse SolicitarEnvioPedidoFila(int codPedido)
        {
            IExecutionResponse response;
            bool deliveryAceito = false;
            try
            {
                // Takes the first DELIVERY row for the order. If there is none, the
                // RuleValidationException below becomes a failed response carrying the "not found"
                // message.
                var delivery = Db.DELIVERY.AsNoTracking().Where(r => r.CODIGOPEDIDO == codPedido).FirstOrDefault();

                if (delivery == null)
                {
                    throw new RuleValidationException("Delivery não encontrado");
                }

                // Status P, A or S queues the order. Any other status skips queuing and still
                // returns success.
                if (delivery.STATUS == "P")
                {
                    deliveryAceito = true;
                }
                else if (delivery.STATUS == "A")
                {
                    deliveryAceito = true;
                }
                else if (delivery.STATUS == "S")
                {
                    deliveryAceito = true;
                }

                if (deliveryAceito)
                {
                    var pedidos = new List<int> { codPedido };
                    SolicitarEnvioPedidosFila(pedidos);
                }
                response = new ExecutionResponse();
            }
            catch (RuleValidationException rex)
            {
                // Rule violations keep only their message, while other exceptions are wrapped
                // whole in the response.
                response = new ExecutionResponse(false, rex.Message);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }

            if (!response.Success)
            {
                // Failures from both catch blocks are logged once here.
                Logger?.WriteResponse(response);
            }

            return response;
        }

        /// <summary>
        /// Solicita o envio de um lote de <see cref="Pedido"/> para a fila
        /// </summary>
        /// <param name="pedidos"></param>
        public void SolicitarEnvioPedidosFila(List<int> pedidos)
        {
            IExecutionResponse response;
            PedidoMudanca PedidoMudanca;
            bool deliveryAtivo = false;
            // This local ConfiguracaoService shadows the srvConfiguracao member used elsewhere in
            // the class, for this method only.
            ConfiguracaoService srvConfiguracao = new ConfiguracaoService(Logger, Db);
            
            // The driver-app flag is read once before the loop and applies to every order in the
            // batch.
            var configEntregador = srvConfiguracao.ObterConfiguracoesAppEntregador();
            if (configEntregador.Model?.Ativo ?? false)
            {
                deliveryAtivo = true;
                
            }
            PEDIDOS pedido;
            // This local queue service also shadows the srvFila member and shares this service's
            // Logger and Db.
            FilaMensagemService srvFila = new FilaMensagemService(Logger, Db);
            // The comma-joined list is only used for the log line. The variable is reused below
            // for per-order messages.
            var strPedidos = pedidos.Concatenar(r => r.ToString(), ",");
            Logger?.WriteInfo($"Solicitou o envio dos pedidos: {strPedidos}");

            foreach (int codigo in pedidos)
            {
                // Each order is read separately and untracked. Queue responses are only logged, so
                // the loop continues past a failed report.
                pedido = Db.PEDIDOS.AsNoTracking().Where(r => r.CODIGO == codigo).FirstOrDefault();
                //aqui dentro ele vai tratar toda a mudança de para solicitar a entrega
                if (deliveryAtivo)
                {
                    // An order whose DELIVERY is null compares as not equal here and takes the
                    // else branch. That branch logs that the order is not configured for address
                    // delivery.
                    if (pedido.DELIVERY?.CODIGOTIPOENTREGA == (int)CALVONO.Common.EntregaTipos.Entregador)
                    {
                        PedidoMudanca = new PedidoMudanca(codigo);
                        response = srvFila.ReportarEnvioPedido(PedidoMudanca);

                        if (!response.Success)
                        {
                            Logger?.WriteResponse(response);
                        }
                    }
                    else
                    {
                        strPedidos = string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoNaoConfiguradoEntregaEndereco, codigo);
                        Logger?.WriteInfo(strPedidos);
                    }

                }
                //aqui para pedido online
                if (VerificarPedidoOnline(pedido.CODIGOPEDIDOORIGEM))
                {
                    FilaPedidoOnlineMudanca PedidoOMudanca = new FilaPedidoOnlineMudanca(codigo, TiposMudancaPedidoFila.Mudanca);
                    response = srvFila.ReportarEnvioPedidoOnline(PedidoOMudanca);

                    if (!response.Success)
                    {
                        // Online-queue failures are logged as errors with exception and message,
                        // while driver-queue failures go through WriteResponse.
                        Logger?.WriteError(response.Exception, response.ErrorMessage);
                    }
                }
            }

        }
    }
}
