/*
 * Extension methods on PedidoOnlineService that push order status changes to the external platform
 * an order came from and turn the outcome into an IExecutionResponse.
 * NotificarMudancaStatusDeliveryAsync looks up the order through a unit opened for the call. It
 * takes the GUID path when MELDANIAPEDIDO holds a parseable non-empty GUID, otherwise the hub
 * path, and maps the local status to the platform's status. NotificarFinalizacaoAsync handles
 * queued finalisation or cancellation for hub orders only. Both methods reduce the outcome to a
 * nullable flag with one message per state, and they return exceptions as failed responses instead
 * of rethrowing them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Common.Extensions;
using Consumer.Resources.Services;
using Consumer.Resources.Work;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using MeldaNia.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Models;
using Consumer.Services.PedidoOnline.Modelos;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services;

namespace Consumer.Services.PedidoOnline.Extensions
{
    public static class PedidoOnlineExtensions
    {
        /// <summary>
        /// Sends a status change to the platform the order came from, MeldaNia first when it has a
        /// valid GUID, otherwise the delivery hub.
        /// </summary>
        public static async Task<IExecutionResponse> NotificarMudancaStatusDeliveryAsync(this PedidoOnline.PedidoOnlineService self, int codPedido)
        {
            IExecutionResponse response = null;
            bool? enviou = null;
            // Stays empty when the order is linked to neither platform, so the no-action message
            // then names no system.
            var sistema = "";
            IUnitOptions options = null;

            try
            {
                // The unit is opened before the lookup and closed in finally, so it is released on
                // every path, including the not-found exception.
                options = UnitUtils.Create(self.Logger, self.DbSettings);
                var unidade = options.Unit;
                var delivery = unidade.Delivery.Selecionar(codPedido);
                // A missing order throws here, and the general catch turns it into an
                // exception-based response.
                if (delivery == null) throw new ResponseException(string.Format(UtilPedidoOnlineRes.PedidoNaoLocalizado, codPedido));

                var guidPedidoMeldaNia = self.Db.MELDANIAPEDIDO.FirstOrDefault(ip => ip.CODIGOPEDIDOCONSUMER == codPedido)?.GUIDPEDIDOMELDANIA;
                // A missing row, a null value or an unparseable string leaves guidPedido at
                // Guid.Empty, which sends the order down the hub path.
                Guid.TryParse(guidPedidoMeldaNia, out Guid guidPedido);
                if (guidPedido != Guid.Empty)
                {
                    sistema = "MeldaNia";

                    MdPedidoStatusEnum? novoStatus = null;
                    // Only statuses A, S and F map to MeldaNia statuses; any other status sends
                    // nothing and reports no action.
                    if (delivery.STATUS == "A")
                        novoStatus = MdPedidoStatusEnum.StatusPedido_Finalizado;
                    else if (delivery.STATUS == "S")
                        novoStatus = MdPedidoStatusEnum.StatusPedido_SaiuParaEntrega;
                    else if (delivery.STATUS == "F")
                        novoStatus = MdPedidoStatusEnum.StatusPedido_Cancelado;

                    if (novoStatus != null)
                    {
                        // The boolean returned by the platform call becomes enviou directly, so
                        // false yields the failure response.
                        var enviado = await self.MeldaNia.AlterarStatusPedidoMeldaNia(guidPedido.ToString(), novoStatus.Value);
                        enviou = enviado;
                    }
                }
                else
                {
                    // If the order has no integration record, nothing is sent and sistema stays
                    // empty.
                    var pedidoInt = self.Bloco.DeliveryHubData.SelectPorPedido(codPedido);
                    if (pedidoInt != null)
                    {
                        sistema = "DeliveryHub";

                        // Only A (sent as Confirmed) and S (sent as Dispatched) go to the hub; F
                        // and any other status leave response null, which gives the no-action
                        // result.
                        if (delivery.STATUS == "A")
                            response = await self.Bloco.DeliveryHub.AlterarStatusPedido(OrderStatus.Confirmed, pedidoInt.ID);
                        else if (delivery.STATUS == "S")
                            response = await self.Bloco.DeliveryHub.AlterarStatusPedido(OrderStatus.Dispatched, pedidoInt.ID);

                        // A failed hub call sets enviou false, so it is reported as a failure.
                        if (response != null)
                        {
                            enviou = response.Success;
                        }
                    }
                }

                // null means nothing was sent, true means sent, false means the platform
                // rejected or failed the change.
                if (enviou == null)
                    response = new ExecutionResponse(true, string.Format(PedidoOnlineRes.StatusPedidoNaoGerouNenhumaAcaoNotificacao, codPedido, sistema));
                else if (enviou == true)
                    response = new ExecutionResponse(true, string.Format(PedidoOnlineRes.MudancaStatusPedidoFoiEnviada, codPedido, sistema));
                else
                    response = new ExecutionResponse(false, string.Format(PedidoOnlineRes.ImpossivelEnviarMudancaStatus, codPedido, sistema));


            }
            catch (Exception e)
            {
                // Any exception, including the not-found one, replaces the response; the finally
                // block still disconnects the unit.
                response = new ExecutionResponse(e);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        public static async Task<IExecutionResponse> NotificarFinalizacaoAsync(this PedidoOnline.PedidoOnlineService self, FilaPedidoOnlineMudanca fila)
        {
            bool? enviou = null;
            try
            {
                var sistema = "DeliveryHub";

                // There is no GUID path here. A missing integration record is a rule failure,
                // logged as an error and returned as a failed response carrying its message.
                var pedidoInt = self.Bloco.DeliveryHubData.SelectPorPedido(fila.CodigoPedido);
                if (pedidoInt == null)
                    throw new RuleValidationException($"Informação de integração não encontrada para o pedido: {fila.CodigoPedido} ");

                IExecutionResponse response;
                // Finalizado maps to Concluded; every other TipoMudanca is sent as a cancellation
                // request carrying fila.Motivo, with null as the first CancelamentoPedidoParam
                // argument.
                if (fila.TipoMudanca == TiposMudancaPedidoFila.Finalizado)
                {
                    response = await self.Bloco.DeliveryHub.AlterarStatusPedido(OrderStatus.Concluded, pedidoInt.ID);
                }
                else
                {
                    var parametros = new CancelamentoPedidoParam(null, fila.Motivo);
                    response = await self.Bloco.DeliveryHub.SolicitarCancelamentoPedidoAsync(pedidoInt.ID, parametros);
                }

                // As above, a failed hub response ends as the failure message.
                if (response != null)
                {
                    enviou = response.Success;
                }

                // enviou is null only when the hub call returned a null response, which still
                // counts as success with the no-action message.
                if (enviou == null)
                    return new ExecutionResponse(true, string.Format(PedidoOnlineRes.StatusPedidoNaoGerouNenhumaAcaoNotificacao, fila.CodigoPedido, sistema));
                else if (enviou == true)
                    return new ExecutionResponse(true, string.Format(PedidoOnlineRes.MudancaStatusPedidoFoiEnviada, fila.CodigoPedido, sistema));
                else
                    return new ExecutionResponse(false, string.Format(PedidoOnlineRes.ImpossivelEnviarMudancaStatus, fila.CodigoPedido, sistema));

            }
            catch (RuleValidationException e)
            {
                self.Logger?.WriteError(e.Message);
                return new ExecutionResponse(false, e.Message);
            }
            catch (Exception e)
            {
                self.Logger?.WriteException(e);
                return new ExecutionResponse(e);
            }
        }

        /// <summary>
        /// Inserts the string unchanged as the subdomain in the fixed https template.
        /// </summary>
        public static string RetornarUrlMeldaNia(this string prefixo)
        {
            return $"https://{prefixo}.meldania.com";
        }
    }


}
