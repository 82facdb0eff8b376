/*
 * Drives one external order API for a configured provider: SetProvider must run first, since it
 * fills _provider and _config and hands the config to the HTTP service that builds every request.
 * ReceberEventosAsync polls for events, parses them and passes them to the event handlers in the
 * other part of this class, returning the resulting event models. AlterarStatusPedidoAsync and
 * CancelarPedidoAsync load the integrated order by its local id and post the status change under
 * its original id. Every public method catches its own failures, logs them and returns them inside
 * a response object instead of throwing.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.RequestResults;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.CustomApi.Models;
using DeliveryIntegration.Service.Didi.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.CustomApi.Services
{
  public partial class CustomApiService : CustomBaseService, ICustomApiService
  {
    /// <summary>
    /// Both are null until a SetProvider overload runs, and the event and order methods read them.
    /// </summary>
    private CustomApiProvider _provider;
    private DeliveryCustomApiConfig _config;

    private readonly IAppSettingsService _appSettingsService;
    private readonly IApiOrderCustomService _orderCustomApiService;
    private readonly IOrderDataService _orderDataService;
    private readonly IOpenDeliveryDataService _openDeliveryDataService;
    private readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;

    #region Contrutor

    public CustomApiService(ILogger logger, 
      IDHRepositoryFactory repFactory, 
      IAppSettingsService appSettingsService,
      IApiOrderCustomService orderCustomApiService,
      IOrderDataService orderDataService,
      IOpenDeliveryDataService openDeliveryDataService) : base(logger)
    {
      _appSettingsService = appSettingsService;
      _orderCustomApiService = orderCustomApiService;
      _orderDataService = orderDataService;
      _openDeliveryDataService = openDeliveryDataService;
      // The repository is created from the factory once per service instance and reused by all
      // calls.
      _orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
    }

    #endregion

    #region Interface

    public void SetProvider(CustomApiProvider provider)
    {
      _provider = provider;

      // Settings are read by provider id; if they or their custom API section are missing this
      // throws, with _provider already replaced and _config unchanged.
      var settings = _appSettingsService.Ler(_provider.Id);
      if (settings?.DeliveryCustomApiConfig == null)
      {
        throw new Exception("Não foi possível obter as configurações do serviço.");
      }
      _config = settings.DeliveryCustomApiConfig;
      // Forwarding the config is needed because the HTTP service builds its URLs from its own
      // copy.
      _orderCustomApiService.SetProvider(_config);
    }

    /// <summary>
    /// Takes the config directly, skipping the settings lookup and its null check.
    /// </summary>
    public void SetProvider(CustomApiProvider provider, DeliveryCustomApiConfig config)
    {
      _provider = provider;
      _config = config;
      _orderCustomApiService.SetProvider(_config);
    }

    #endregion

    #region Eventos

    #region PRIVATE

    private async Task<ListResponse<NewEventsResponse>> ObterEventosInternalAsync()
    {
      SendResult resp = null;

      int qtd = 0;
      // Up to two attempts: a successful call breaks out at once, while each failure is logged and
      // retried; after two failures resp stays null.
      do
      {
        qtd += 1;
        try
        {
          resp = await _orderCustomApiService.GetEventsAsync(_config.AccessToken);
          break;
        }
        catch (ResponseException ex)
        {
          _logger?.WriteResponse(ex.Response);
        }
        catch (InvalidOperationException ex)
        {
          _logger?.WriteException(ex);
        }
        catch (Exception ex)
        {
          _logger?.WriteException(ex);
        }
      } while (qtd < 2);

      try
      {
        // A null or empty body, including the case where both attempts failed, becomes a rule
        // validation error returned inside the response.
        if (resp == null || string.IsNullOrEmpty(resp.Content))
        {
          throw new RuleValidationException("Não foi possível listar os pedidos disponíveis");
        }

        // The body is a wrapped list result; an unsuccessful wrapper becomes an exception carrying
        // its reason phrase.
        var result = resp.Content.DeserializeToObject<Consumer.CommonObjects.RequestResults.ListRequestResult<NewEventsResponse>>();
        if (!result.IsSuccess())
        {
          throw new Exception(result.ReasonPhrase);
        }
        return new ListResponse<NewEventsResponse>(result.Items);
      }
      catch (RuleValidationException ex)
      {
        _logger?.WriteException(ex);
        return new ListResponse<NewEventsResponse>(ex);
      }
      catch (Exception ex)
      {
        // Unexpected failures also log the raw body, so a body that failed to parse is kept in the
        // log.
        _logger?.WriteException(ex);
        _logger?.WriteInfo(resp?.Content);
        return new ListResponse<NewEventsResponse>(ex);
      }
    }

    #endregion

    #region PUBLIC

    /// <inheritdoc cref="ICustomApiService.ReceberEventosAsync"/>
    public async Task<ListResponse<EventoModel>> ReceberEventosAsync()
    {
      try
      {
        List<EventoModel> modelo = new List<EventoModel>();
        var resp = await ObterEventosInternalAsync();
        // Null or unsuccessful fetch results are raised as ResponseException and returned through
        // its Response below.
        if (resp == null)
        {
          throw new ResponseException("Não foi possível verificar os eventos.");         
        }

        if(!resp.Success)
        {
          throw new ResponseException("Ocorreu um erro ao verificar os eventos.");
        }

        // An empty or null event list is not an error: it logs an alert and returns an empty list.
        if (resp.Model?.Any() == true)
        {
          modelo = await ProcessarEventosInternalAsync(resp.Model.ToList());
        }
        else
        {
          _logger?.WriteAlert("Sem eventos");
        }

        return new ListResponse<EventoModel>(modelo);
      }
      catch (ResponseException ex)
      {
        _logger?.WriteResponse(ex.Response);
        return ex.Response.ToListResponse<EventoModel>();
      }
      catch (Exception ex)
      {
        _logger?.WriteException(ex);
        return new ListResponse<EventoModel>(ex);
      }
    }

    #endregion

    #endregion

    #region Pedidos

    /// <inheritdoc/>
    public async Task<IExecutionResponse> AlterarStatusPedidoAsync(int orderIntegrationID, OrderStatusChangeParam param)
    {
      try
      {
        //Obtendo pedido integrado
        var orderAux = _orderIntegrationRepositorio.Select(orderIntegrationID);
        // A missing record is raised with erroPermanente set to true, as repeating the call cannot
        // find it.
        if (orderAux == null)
        {
          throw new IntegrationApiException(statusCode: null, errorCode: null, message: $"Pedido integrado não localizado: {orderIntegrationID}.", erroPermanente: true);
        }

        //Atualizando pedido integrado
        var atualizarStatus = _orderDataService.AtualizarStatus(orderAux.ID, param);
        if (!atualizarStatus)
        {
          throw new Exception($"Não foi possível atualizar o status do pedido integrado: {orderAux.ID}.");
        }

        //Enviando para o provedor
        var paramCustomApi = new DeliveryIntegration.Service.CustomApi.Models.ChangeStatusParam()
        {
          Status = param.Status,
          Justification = param.Justification
        };

        var sendResult = await _orderCustomApiService.ChangeOrderStatusAsync(_config.AccessToken, orderAux.ORIGINALID, paramCustomApi);
        if (sendResult == null || string.IsNullOrEmpty(sendResult.Content))
        {
          // Whether the failure counts as permanent is decided by
          // IntegrationApiException.EhPermanente from the HTTP status code, which is null when no
          // result came back.
          throw new IntegrationApiException(statusCode: sendResult?.StatusCode, errorCode: null,
            message: $"Não foi possível enviar a atualização do status do pedido integrado: {orderAux.ID}.",
            erroPermanente: IntegrationApiException.EhPermanente(sendResult?.StatusCode));
        }

        // The body is a wrapped result; its reason phrase becomes the error message when it
        // reports failure.
        var inner = sendResult.Content.DeserializeToObject<Consumer.CommonObjects.RequestResults.RequestResult>();
        if (!inner.IsSuccess())
        {
          throw new IntegrationApiException(statusCode: sendResult.StatusCode, errorCode: null,
            message: inner.ReasonPhrase,
            erroPermanente: IntegrationApiException.EhPermanente(sendResult.StatusCode));
        }

        return new ExecutionResponse();
      }
      catch (Exception ex)
      {
        _logger?.WriteException(ex);
        // Any exception, including IntegrationApiException, is logged and returned inside the
        // response.
        return new ExecutionResponse(ex);
      }
    }

    /// <inheritdoc/>
    public async Task<IExecutionResponse> CancelarPedidoAsync(int orderIntegrationID, string motivo)
    {
      try
      {
        //Obtendo pedido integrado
        var orderAux = _orderIntegrationRepositorio.Select(orderIntegrationID);
        if (orderAux == null)
        {
          throw new RuleValidationException($"Pedido integrado não localizado: {orderIntegrationID}.");
        }

        //Enviando para o provedor
        var paramCustomApi = new DeliveryIntegration.Service.CustomApi.Models.ChangeStatusParam()
        {
          Status = StatusOrderIntegration.Cancelled,
          Justification = motivo
        };

        // Cancellation is sent to the external API first and recorded locally only after it
        // succeeds, the reverse of the order used in AlterarStatusPedidoAsync.
        var sendResult = await _orderCustomApiService.ChangeOrderStatusAsync(_config.AccessToken, orderAux.ORIGINALID, paramCustomApi);
        if (sendResult == null || string.IsNullOrEmpty(sendResult.Content))
        {
          throw new RuleValidationException($"Não foi possível enviar a atualização do status do pedido integrado: {orderAux.ID}.");
        }

        var inner = sendResult.Content.DeserializeToObject<Consumer.CommonObjects.RequestResults.RequestResult>();
        if (!inner.IsSuccess())
        {
          throw new Exception(inner.ReasonPhrase);
        }

        // Records a local cancelled event keyed by the original id; a null event id is treated as
        // failure.
        var newEventId = _orderDataService.CriarEventoCancelado(orderAux.ORIGINALID, null, motivo);
        if (!newEventId.HasValue)
        {
          throw new RuleValidationException($"Não foi possível atualizar o status do pedido integrado: {orderAux.ID}.");
        }

        return new ExecutionResponse();
      }
      catch (RuleValidationException ex)
      {
        _logger?.WriteException(ex);
        // Rule violations return a plain failed response with only the message, while other
        // exceptions are wrapped whole below.
        return new ExecutionResponse(false, ex.Message);
      }
      catch (Exception ex)
      {
        _logger?.WriteException(ex);
        return new ExecutionResponse(ex);
      }
    }

    #endregion
  }
}
