/*
 * Processes the events pulled from the Didi event feed, one at a time. Events with no order ID, an
 * ID of "0", or a code that maps to no known status are acknowledged and skipped. "Placed" events
 * create an integrated order when none exists for that Didi order, and other events change the
 * status of an existing one. Each handler catches its own exceptions and returns them inside a
 * SingleResponse. ProcessarEventosInternalAsync then reads that response to decide whether to
 * acknowledge the event to Didi or to reset authentication.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.EnumsConsumer;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Service.Didi.Models;
using DeliveryIntegration.Service.Didi.Utils;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public partial class OrderDidiService
    {
        /// <summary>
        /// Gets a token, fetches the Didi order details, converts them to the internal order model
        /// and creates the order, returning the ID that CriarPedido gives back. A failed call, an
        /// unsuccessful response or an empty body throws.
        /// </summary>
        private async Task<int?> CriarNovoPedidoInternalAsync(string codPedidoOnline)
        {
            SendResult resp = null;
            try
            {
                var token = await _authDidiService.ObterToken();
                resp = await _apiOrderDidiService.GetOrderDetailsAsync(token, codPedidoOnline.ToInt64());
                if (resp == null || !resp.Success || string.IsNullOrEmpty(resp.Content))
                    throw new Exception("Não foi possível acessar os detalhes do pedido.");

                // The envelope is deserialized with object as its Data type, so Data is checked by
                // ThrowWhenNotSuccess first and then cast to a System.Text.Json JsonElement and
                // deserialized again into OrderInfo.
                var responseApi = resp.Content.DeserializeToObject<ApiResponse<object>>(true);
                responseApi.ThrowWhenNotSuccess();

                // Deserializar o campo Data para o tipo OrderInfo
                var orderInfo = System.Text.Json.JsonSerializer.Deserialize<OrderInfo>((System.Text.Json.JsonElement)responseApi.Data);
                var pedidoConsumer = _didiDataService.ConverterPedidoDidiEmPedidoConsumer(orderInfo);

                // Tags the new order as coming from Didi, with no event ID attached.
                var newopcoes = new CriarPedidoParam
                {
                    ProviderID = (short)OrderOriginProvider.Didi,
                    EventID = null
                };
                return _didiDataService.CriarPedido(orderInfo, pedidoConsumer, newopcoes);
            }
            catch (Exception)
            {
                // resp is still null if the token request or the API call threw, hence the
                // null-conditional; the raw body is logged and the exception is rethrown for the
                // caller's handlers.
                _logger?.WriteInfo(resp?.Content);
                throw;
            }
        }
        /// <summary>
        /// Processa o evento de pedido criado no Didi (Placed).
        /// </summary>
        private async Task<SingleResponse<EventoModel>> ProcessarEventoPlacedAsync(NewEventsResponse evento)
        {
            SingleResponse<EventoModel> resp = null;
            EventoModel eventoProcessado = null;

            try
            {
                // The lookup by provider and Didi order ID keeps Placed idempotent: for an order
                // that already exists, eventoProcessado stays null and the response carries a null
                // model.
                var orderIntegracao = _orderIntegrationRepositorio.SelectPorOriginalId(
                    (short)OrderOriginProvider.Didi,
                    evento.orderId);

                if (orderIntegracao == null)
                {
                    int? orderIntegrationId = await CriarNovoPedidoInternalAsync(evento.orderId);
                    eventoProcessado = evento.Criar((short)OrderOriginProvider.Didi, StatusOrderIntegration.Placed, orderIntegrationId);
                }

                resp = new SingleResponse<EventoModel>(eventoProcessado);
            }
            catch (DidiException ex)
            {
                _logger?.WriteException(ex);
                // A DidiException becomes an event record that holds the exception, and that
                // record is passed to the response as its model rather than as the response's
                // exception.
                eventoProcessado = evento.Criar((short)OrderOriginProvider.Didi, StatusOrderIntegration.Placed, ex);
                resp = new SingleResponse<EventoModel>(eventoProcessado);
            }
            catch (UnauthorizedAccessException uaacEx)
            {
                _logger?.WriteException(uaacEx);
                // The caller checks for this exception type to clear authentication and request a
                // new token.
                resp = new SingleResponse<EventoModel>(uaacEx);
            }
            catch (System.Data.Entity.Infrastructure.DbUpdateException dbuEx)
            {
                _logger?.WriteException(dbuEx);
                resp = new SingleResponse<EventoModel>(dbuEx);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                resp = new SingleResponse<EventoModel>(ex);
            }

            return resp;
        }

        /// <summary>
        /// Processa eventos genéricos de mudança de status (diferente de Placed).
        /// </summary>
        private async Task<SingleResponse<EventoModel>> ProcessarEventoOutroAsync(
            NewEventsResponse evento,
            StatusOrderIntegration status)
        {
            EventoModel eventoProcessado = null;
            SingleResponse<EventoModel> respAlteraStatus;

            try
            {
                // When no integrated order matches the Didi order ID, no status change is made and
                // the response carries a null model.
                var order = _orderIntegrationRepositorio.SelectPorOriginalId(
                    (short)OrderOriginProvider.Didi,
                    evento.orderId);

                if (order != null)
                {
                    var orderStatusParam = new OrderStatusChangeParam(status);
                    // The returned IExecutionResponse is not inspected, and
                    // AlterarStatusPedidoAsync catches its own exceptions, so a failed local
                    // update or Didi notification still yields an event record for the order.
                    await AlterarStatusPedidoAsync(order.ID, orderStatusParam);

                    eventoProcessado = evento.Criar((short)OrderOriginProvider.Didi, status, order.ID);
                }

                respAlteraStatus = new SingleResponse<EventoModel>(eventoProcessado);
            }
            catch (DidiException ex)
            {
                _logger?.WriteException(ex);
                eventoProcessado = evento.Criar((short)OrderOriginProvider.Didi, status, ex);
                respAlteraStatus = new SingleResponse<EventoModel>(eventoProcessado);
            }
            catch (UnauthorizedAccessException uaacEx)
            {
                _logger?.WriteException(uaacEx);
                respAlteraStatus = new SingleResponse<EventoModel>(uaacEx);
            }
            catch (System.Data.Entity.Infrastructure.DbUpdateException dbuEx)
            {
                _logger?.WriteException(dbuEx);
                respAlteraStatus = new SingleResponse<EventoModel>(dbuEx);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                respAlteraStatus = new SingleResponse<EventoModel>(ex);
            }

            return respAlteraStatus;
        }

        /// <summary>
        /// Valida a resposta da confirmação do evento enviada ao Didi.
        /// </summary>
        private void TratarEnvioConfirmacao(SendResult resp)
        {
            // Throws RuleValidationException for a null response, HTTP 401 or an empty body; any
            // other status with a non-empty body passes. Callers do not catch it, so a failed
            // acknowledgement stops the whole event loop.
            if (resp == null)
                throw new RuleValidationException("Não foi possível obter uma resposta válida para a confirmação do evento");

            if (resp.StatusCode == HttpCodes.Unauthorized401)
                throw new RuleValidationException(Mensagens.FalhaTokenApiOrderIntegration);

            if (string.IsNullOrEmpty(resp.Content))
                throw new RuleValidationException("Não foi possível confirmar o evento");
        }

        private async Task<List<EventoModel>> ProcessarEventosInternalAsync(
            List<NewEventsResponse> events)
        {
            // Only events that produced a non-null model end up in this list.
            List<EventoModel> eventosProcessados = new List<EventoModel>();

            foreach (var evento in events)
            {
                // The status is mapped before the skip check because an unmapped code (Other) is
                // itself a reason to skip.
                StatusOrderIntegration status = StatusConverter.ConverterStatus(evento.fullCode);
                if (string.IsNullOrEmpty(evento.orderId) || evento.orderId == "0" || status == StatusOrderIntegration.Other)
                {
                    _logger?.WriteAlert($"Evento ignorado: {evento.id} - {evento.fullCode} ({evento.code})");
                    TratarEnvioConfirmacao(await _apiOrderDidiService.AcknowledgeEvent(evento));
                    continue;
                }

                var resp = status == StatusOrderIntegration.Placed ?
                    await ProcessarEventoPlacedAsync(evento) :
                    await ProcessarEventoOutroAsync(evento, status);

                // Successful results and Didi-specific failures are acknowledged. The model is
                // added only when not null, so an existing Placed order or a status event for an
                // unknown order is acknowledged without being listed.
                if (resp.Success || resp.Exception is DidiException)
                {
                    TratarEnvioConfirmacao(await _apiOrderDidiService.AcknowledgeEvent(evento));

                    if (resp.Model != null)
                        eventosProcessados.Add(resp.Model);
                }
                else if (resp.Exception is UnauthorizedAccessException)
                {
                    // On an authorization failure the cached authentication is cleared and a new
                    // token requested; if none is returned the whole batch aborts by throwing. The
                    // current event is not acknowledged in this branch, and failures of any other
                    // type fall through without acknowledgement.
                    _authDidiService.LimparAutenticacao();

                    var token = await _authDidiService.ObterToken();
                    if (string.IsNullOrEmpty(token))
                        throw new RuleValidationException(Mensagens.FalhaTokenApiDidiFood);
                }
            }

            return eventosProcessados;
        }
    }
}
