/*
 * Handles polled events by their fullCode: a PLACED event fetches the order details and creates a
 * local order unless one is already linked, and an ORDER_DETAILS_REQUESTED event posts the linked
 * order's details back to the external API. Each handler returns an EventoModel holding the
 * outcome or the exception, or null when there is nothing to record.
 */
using Consumer.CommonObjects;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.RequestResults;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Text.Json;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.CustomApi.Services
{
  public partial class CustomApiService
  {
    #region Eventos

    #region Assíncrono Placed

    /// <summary>
    /// Cria um novo pedido no banco de dados.
    /// </summary>
    private async Task<int?> CriarNovoPedidoInternalAsync(string codPedidoOnline)
    {
      SendResult resp = null;
      try
      {
        resp = await _orderCustomApiService.GetOrderDetailsAsync(_config.AccessToken, codPedidoOnline);
        if (resp == null || string.IsNullOrEmpty(resp.Content))
        {
          throw new Exception("Não foi possível acessar os detalhes do pedido.");
        }

        // The body is a wrapped single result; when that wrapper reports failure, its reason
        // phrase becomes the exception message.
        var respOrder = resp.Content.DeserializeToObject<Consumer.CommonObjects.RequestResults.SingleRequestResult<OrderDetailsResponse>>();
        if (!respOrder.IsSuccess())
        {
          throw new Exception(respOrder.ReasonPhrase);
        }

        var order = respOrder.Item;
        var pedidoModel = _orderDataService.ConverterPedidoIfoodEmPedidoConsumer(order, (int)_provider.Id);
        var param = new CriarPedidoParam() { ProviderID = _provider.Id, EventID = null };

        // CriarPedido's result, possibly null, is what the caller stores as the new order id in
        // the event record.
        return _orderDataService.CriarPedido(order, pedidoModel, param);
      }
      catch(Exception)
      {
        // Logs the raw body for diagnosis and rethrows, so the caller turns the failure into an
        // error event.
        _logger?.WriteInfo(resp?.Content);
        throw;
      }
    }

    private async Task<EventoModel> ProcessarEventoPlacedAsync(NewEventsResponse evento)
    {
      EventoModel resultado = null;
      try
      {
        // A record already linked to this provider and external order id means the order exists,
        // so the event yields null and is not recorded again.
        var entity = _orderIntegrationRepositorio.SelectPorOriginalId(_provider.Id, evento.orderId);        
        if (entity == null)
        {
          var newOrderId = await CriarNovoPedidoInternalAsync(evento.orderId);
          resultado = evento.Criar(_provider.Id, DeliveryIntegration.Domain.Enumerators.StatusOrderIntegration.Placed, newOrderId);
        }
      }
      catch(DbUpdateException)
      {
      }
      catch (Exception ex)
      {
        // A DbUpdateException is caught silently and leaves resultado null, dropping the event
        // from the results; any other failure is logged and recorded as an errored PLACED event.
        _logger?.WriteException(ex);
        resultado = evento.Criar(_provider.Id, DeliveryIntegration.Domain.Enumerators.StatusOrderIntegration.Placed, ex);
      }

      return resultado;
    }
    #endregion

    #region Assíncrono OrderDetailsRequested

    private async Task<EventoModel> ProcessarEventoOrderDetailsRequestedAsync(NewEventsResponse evento)
    {
      EventoModel resultado = null;
      try
      {
        var orderAux = _orderIntegrationRepositorio.SelectPorOriginalId(_provider.Id, evento.orderId);
        // Events for orders without an integration record return null and are skipped by the
        // caller.
        if (orderAux == null)
        {
          return resultado;
        }

        // Details are read by the record's provider origin and original id.
        var resp = _openDeliveryDataService.GetOrderDetail(orderAux.PROVIDERORIGIN, orderAux.ORIGINALID);
        resp.ThrowWhenFalse();

        var detail = resp.Model;
        var sendResult = await _orderCustomApiService.SendOrderDetailAsync(_config.AccessToken, detail);
        if (sendResult == null || string.IsNullOrEmpty(sendResult.Content))
        {
          throw new RuleValidationException($"Não foi possível enviar os detalhes do pedido integrado: {orderAux.ID}.");
        }

        // Success and failure are both recorded with status Concluded; only the success path
        // carries the integration record's id.
        resultado = evento.Criar(_provider.Id, DeliveryIntegration.Domain.Enumerators.StatusOrderIntegration.Concluded, orderAux.ID);
      }
      catch (Exception ex)
      {
        _logger?.WriteException(ex);
        resultado = evento.Criar(_provider.Id, DeliveryIntegration.Domain.Enumerators.StatusOrderIntegration.Concluded, ex);
      }

      return resultado;
    }
    #endregion

    #region Tratamento

    private async Task<List<EventoModel>> ProcessarEventosInternalAsync(List<NewEventsResponse> events)
    {
      List<EventoModel> eventosProcessados = new List<EventoModel>();

      // Events are awaited one at a time, so they are processed in list order; unknown codes and
      // null results add nothing to the list.
      foreach (var evento in events)
      {
        EventoModel aux = null;
        if (evento.fullCode == CustomApiEventCodes.Placed)
        {
          aux = await ProcessarEventoPlacedAsync(evento);
        }
        else if (evento.fullCode == CustomApiEventCodes.OrderDetailsRequested)
        {
          aux = await ProcessarEventoOrderDetailsRequestedAsync(evento);
        }

        if (aux != null)
        {
          eventosProcessados.Add(aux);
        }
      }

      return eventosProcessados;
    }

    #endregion

    #endregion
  }
}
