/*
 * Routes order-integration operations to the service of the provider that owns the order, choosing
 * by OrderOriginProvider value. Most order methods first load the OrderIntegration record from the
 * repository and branch on its PROVIDERORIGIN. Most methods in the D.A.D.I region instead branch
 * on a provider argument passed by the caller. Two result styles coexist: ConfirmarPedido and
 * AlterarStatusPedidoComResultado turn exceptions and failed provider responses into a
 * StatusChangeResult through two private converters, while every other public method logs any
 * exception and rethrows it. A few methods also read or write the stored status of
 * OrderIntegration records directly through the repositories built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Interfaces.Services.IntegrationOrder;
using DeliveryIntegration.Domain.Models;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.CustomApi;
using DeliveryIntegration.Service.Keeta;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// Holds one service per provider plus two repositories, all readonly, so every call on an
    /// instance dispatches through the same collaborators.
    /// </summary>
    public class IntegrationOrderService : IIntegrationOrderService
    {
        /// <summary>
        /// Every use goes through ?., so a null logger only skips logging and does not change
        /// whether an exception is rethrown or converted.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Ifood orders are handled apart from the others: this service takes the whole
        /// OrderIntegration record and mostly returns plain bools instead of IExecutionResponse.
        /// </summary>
        private readonly IIfoodService _ifoodService;
        private readonly IOrderDidiService _didiService;
        private readonly ICustomApiService _customApiService;
        /// <summary>
        /// Only this service receives an OpenDeliveryOriginProvider, in ReceberEventos and in some
        /// delivery methods.
        /// </summary>
        private readonly OpenDelivery.IOpenDeliveryLogisticsService _openDeliveryLogisticsService;
        /// <summary>
        /// Read by id with Select in the order methods and by predicate with SelectFirstOrDeFault
        /// in the status helpers; UpdateOrderIntegrationStatus is the only method here that writes
        /// through it.
        /// </summary>
        private readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        /// <summary>
        /// Used only by GetOrderIntegrationEvents.
        /// </summary>
        private readonly IOrderIntegrationEventsRepositorio _orderIntegrationEventsRepositorio;
        private readonly IKeetaOrdersService _keetaOrdersService;

        /// <summary>
        /// Stores the provider services as given and asks repFactory for both repositories once, so
        /// all later reads and writes on this instance go through these two repository objects.
        /// </summary>
        public IntegrationOrderService(ILogger logger, IDHRepositoryFactory repFactory, IIfoodService ifoodService, IOrderDidiService didiService, ICustomApiService customApiService, OpenDelivery.IOpenDeliveryLogisticsService openDeliveryLogisticsService, IKeetaOrdersService keetaOrdersService)
        {
            _logger = logger;
            _ifoodService = ifoodService;
            _didiService = didiService;
            _customApiService = customApiService;
            _openDeliveryLogisticsService = openDeliveryLogisticsService;
            _keetaOrdersService = keetaOrdersService;

            _orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
            _orderIntegrationEventsRepositorio = repFactory.CreateOrderIntegrationEventsRepositorio();
        }

        /// <summary>
        /// Pulls pending events from the provider picked by providerId and returns them as a list.
        /// UberEats and Rappi return null without any call. Any id not matched by an earlier
        /// branch, including numbers outside the enum, falls through to the custom API service.
        /// Example: (int)OrderOriginProvider.Keeta calls _keetaOrdersService, while an unknown id
        /// such as one not defined in OrderOriginProvider reaches the final else. A null Model also
        /// yields null, not an empty list.
        /// </summary>
        public async Task<List<EventoModel>> ReceberEventos(int providerId, OpenDeliveryOriginProvider? openDeliveryProvider = null)
        {
            try
            {
                List<EventoModel> eventosRetorno = null;

                if (providerId == (int)OrderOriginProvider.Ifood)
                {
                    var retorno = await _ifoodService.ReceberEventosAsync();
                    // ThrowWhenFalse is applied before Model is read, so anything it throws skips
                    // the list step and reaches the catch, which logs and rethrows it.
                    retorno.ThrowWhenFalse();

                    // ToList copies the provider's sequence into a new list; a null Model stays
                    // null through ?.
                    eventosRetorno = retorno.Model?.ToList();
                }
                else if (providerId == (int)OrderOriginProvider.UberEats)
                {
                    // No call is made for these two providers, so the caller gets null.
                    eventosRetorno = null;
                }
                else if (providerId == (int)OrderOriginProvider.Rappi)
                {
                    eventosRetorno = null;
                }
                else if (providerId == (int)OrderOriginProvider.Didi)
                {
                    var retorno = await _didiService?.ReceberEventosAsync();
                    retorno.ThrowWhenFalse();

                    eventosRetorno = retorno.Model?.ToList();
                }
                else if (providerId == (int)OrderOriginProvider.OpenDeliveryLogistics)
                {
                    // Only this branch uses openDeliveryProvider, and it passes the value on as
                    // is, null included.
                    var retorno = await _openDeliveryLogisticsService?.ReceberEventosAsync(openDeliveryProvider);
                    retorno.ThrowWhenFalse();

                    eventosRetorno = retorno.Model?.ToList();
                }
                else if (providerId == (int)OrderOriginProvider.Keeta)
                {
                    var retorno = await _keetaOrdersService?.ReceberEventosAsync();
                    retorno.ThrowWhenFalse();

                    eventosRetorno = retorno.Model?.ToList();
                }
                else
                {
                    // Fallback for every provider id not matched by the branches above.
                    var retorno = await _customApiService?.ReceberEventosAsync();
                    retorno.ThrowWhenFalse();

                    eventosRetorno = retorno.Model?.ToList();
                }

                return eventosRetorno;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Confirms an integrated order with its provider and reports the outcome as a
        /// StatusChangeResult instead of throwing. A missing record and the UberEats and Rappi
        /// providers give permanent failures, the Ifood service reports through a bool, and every
        /// other provider gets a status change to Confirmed. Example: a Didi order goes to
        /// _didiService.AlterarStatusPedidoAsync, and its response is converted by
        /// ConverterEmStatusChangeResult.
        /// </summary>
        public async Task<StatusChangeResult> ConfirmarPedido(int orderIntegrationId, int? orderLocalId, int localUserId, string machine)
        {
            try
            {
                // Select looks the record up by orderIntegrationId, and its PROVIDERORIGIN decides
                // every branch below.
                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                if (orderIntegration == null)
                {
                    // The positional arguments follow the order statusCode, errorCode, message,
                    // erroPermanente and then the value that ConverterExcecaoEmStatusChangeResult
                    // fills from AceitaIntegracao. A missing record is therefore reported as
                    // permanent, with that last flag false.
                    return StatusChangeResult.Falha(null, null, $"Pedido integrado não localizado: {orderIntegrationId}.", true, false);
                }

                if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                {
                    // Only a bool comes back from the Ifood service, so a false becomes a
                    // non-permanent failure with a fixed message and no codes.
                    var sucesso = await _ifoodService.ConfirmarPedido(orderIntegration, orderLocalId, localUserId, machine);

                    return sucesso
                        ? StatusChangeResult.Ok()
                        : StatusChangeResult.Falha(null, null, "Não foi possível confirmar o pedido.", false, false);
                }

                // Both providers are refused before any call and flagged permanent in the fourth
                // argument.
                if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.UberEats ||
                    orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Rappi)
                {
                    return StatusChangeResult.Falha(null, null, "Confirmação de pedido não implementada para este provider.", true, false);
                }

                // Every remaining provider receives this same parameter: status Confirmed plus the
                // local order id, user and machine.
                var parametroConfirmacao = new OrderStatusChangeParam(StatusOrderIntegration.Confirmed)
                {
                    LocalOrderId = orderLocalId,
                    LocalUserId = localUserId,
                    Machine = machine
                };

                IExecutionResponse resultadoStatus = null;

                // Any value not named in a case, including undefined enum values, goes to the
                // custom API service.
                switch ((OrderOriginProvider)orderIntegration.PROVIDERORIGIN)
                {
                    case OrderOriginProvider.OpenDeliveryLogistics:
                        // Unlike ReceberEventos, no OpenDeliveryOriginProvider is passed to this
                        // service for a status change.
                        resultadoStatus = await _openDeliveryLogisticsService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroConfirmacao);
                        break;
                    case OrderOriginProvider.Didi:
                        resultadoStatus = await _didiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroConfirmacao);
                        break;
                    case OrderOriginProvider.Keeta:
                        resultadoStatus = await _keetaOrdersService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroConfirmacao);
                        break;
                    default:
                        resultadoStatus = await _customApiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroConfirmacao);
                        break;
                }

                // A null response and an unsuccessful response both end as a failure; see
                // ConverterEmStatusChangeResult.
                return ConverterEmStatusChangeResult(resultadoStatus);
            }
            catch (Exception ex)
            {
                // After logging, the exception is converted instead of rethrown; an
                // IntegrationApiException keeps its status code, error code and flags in the
                // result.
                _logger?.WriteException(ex);
                return ConverterExcecaoEmStatusChangeResult(ex);
            }
        }

        /// <summary>
        /// Returns false when the record is missing and the Ifood service's bool for Ifood orders.
        /// For other providers it maps the status, dispatches it, and returns true only after
        /// ThrowWhenFalse returns without throwing. Example: Accepted on a Keeta order sends
        /// StatusOrderIntegration.Confirmed to _keetaOrdersService. Exceptions are logged and
        /// rethrown.
        /// </summary>
        public async Task<bool> AlterarStatusPedido(OrderStatus status, int orderIntegrationId)
        {
            try
            {
                bool sucesso = false;

                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                if (orderIntegration != null)
                {
                    if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                    {
                        sucesso = await _ifoodService.AlterarStatusPedido(status, orderIntegration);
                    }
                    else
                    {
                        var parametroAlteracao = new OrderStatusChangeParam();

                        // Only Accepted, ReadyToPickup and Dispatched set a status.
                        // Any other value is sent with the default Status of a new
                        // OrderStatusChangeParam.
                        switch (status)
                        {
                            case OrderStatus.Accepted:
                                parametroAlteracao.Status = StatusOrderIntegration.Confirmed;
                                break;
                            case OrderStatus.ReadyToPickup:
                                parametroAlteracao.Status = StatusOrderIntegration.ReadyToPickup;
                                break;
                            case OrderStatus.Dispatched:
                                parametroAlteracao.Status = StatusOrderIntegration.Dispatched;
                                break;
                        }

                        // Dispatch matches ConfirmarPedido's switch, with the custom API service
                        // as fallback for unlisted providers.
                        IExecutionResponse retorno = null;

                        switch ((OrderOriginProvider)orderIntegration.PROVIDERORIGIN)
                        {
                            case OrderOriginProvider.Didi:
                                retorno = await _didiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                            case OrderOriginProvider.OpenDeliveryLogistics:
                                retorno = await _openDeliveryLogisticsService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                            case OrderOriginProvider.Keeta:
                                retorno = await _keetaOrdersService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                            default:
                                retorno = await _customApiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                        }

                        retorno.ThrowWhenFalse();

                        // Reached only when ThrowWhenFalse returned normally; a throw there skips
                        // this line and goes to the catch.
                        sucesso = true;
                    }
                }

                return sucesso;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Result-returning variant of AlterarStatusPedido. The status mapping and provider
        /// dispatch are the same, but failures come back as a StatusChangeResult instead of false
        /// or an exception.
        /// </summary>
        public async Task<StatusChangeResult> AlterarStatusPedidoComResultado(OrderStatus status, int orderIntegrationId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                if (orderIntegration == null)
                {
                    // A missing record is reported as Ok here, whereas ConfirmarPedido reports it
                    // as a permanent failure.
                    return StatusChangeResult.Ok();
                }

                if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                {
                    var sucesso = await _ifoodService.AlterarStatusPedido(status, orderIntegration);

                    return sucesso
                        ? StatusChangeResult.Ok()
                        : StatusChangeResult.Falha(statusCode: null, errorCode: null, erroPermanente: false, message: "Não foi possível efetuar a mudança de status.");
                }
                else
                {
                    var parametroAlteracao = new OrderStatusChangeParam();

                    // Statuses other than these three leave Status at the default of a new
                    // OrderStatusChangeParam, as in AlterarStatusPedido.
                    switch (status)
                    {
                        case OrderStatus.Accepted:
                            parametroAlteracao.Status = StatusOrderIntegration.Confirmed;
                            break;
                        case OrderStatus.ReadyToPickup:
                            parametroAlteracao.Status = StatusOrderIntegration.ReadyToPickup;
                            break;
                        case OrderStatus.Dispatched:
                            parametroAlteracao.Status = StatusOrderIntegration.Dispatched;
                            break;
                    }

                    IExecutionResponse resultadoStatus = null;

                    switch ((OrderOriginProvider)orderIntegration.PROVIDERORIGIN)
                    {
                        case OrderOriginProvider.Didi:
                            resultadoStatus = await _didiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                            break;
                        case OrderOriginProvider.OpenDeliveryLogistics:
                            resultadoStatus = await _openDeliveryLogisticsService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                            break;
                        case OrderOriginProvider.Keeta:
                            resultadoStatus = await _keetaOrdersService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                            break;
                        default:
                            resultadoStatus = await _customApiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                            break;
                    }

                    // The provider response goes through the same converter as in ConfirmarPedido,
                    // so null and unsuccessful responses become failures.
                    return ConverterEmStatusChangeResult(resultadoStatus);
                }
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                return ConverterExcecaoEmStatusChangeResult(ex);
            }
        }

        /// <summary>
        /// Turns a provider IExecutionResponse into a StatusChangeResult. A null response gives a
        /// non-permanent failure with the default message, and Success gives Ok. Otherwise the
        /// response's Exception is converted, with its Message preferred as the text.
        /// </summary>
        private static StatusChangeResult ConverterEmStatusChangeResult(IExecutionResponse resp)
        {
            if (resp == null)
            {
                return StatusChangeResult.Falha(statusCode: null, errorCode: null, erroPermanente: false, message: "Não foi possível efetuar a mudança de status.");
            }

            if (resp.Success)
            {
                return StatusChangeResult.Ok();
            }

            // Example: Exception null and Message "X" gives a failure with message "X". With
            // Exception null and Message empty, the fixed default text is used.
            return ConverterExcecaoEmStatusChangeResult(resp.Exception, resp.Message);
        }

        /// <summary>
        /// Maps an exception, or none, to a failed StatusChangeResult. An IntegrationApiException
        /// supplies all five values, including ErroPermanente and AceitaIntegracao. Anything else
        /// becomes a non-permanent failure with no codes.
        /// </summary>
        private static StatusChangeResult ConverterExcecaoEmStatusChangeResult(Exception ex, string mensagemPadrao = null)
        {
            // The is pattern does not match null, so a null ex falls through to the generic
            // failure below.
            if (ex is IntegrationApiException apiEx)
            {
                return StatusChangeResult.Falha(
                    apiEx.StatusCode,
                    apiEx.ErrorCode,
                    apiEx.Message,
                    apiEx.ErroPermanente,
                    apiEx.AceitaIntegracao);
            }

            // Message priority is mensagemPadrao when it is not null or empty, then ex.Message,
            // then the fixed default. The catch blocks pass no mensagemPadrao, so the exception's
            // own message is used there.
            var mensagem = string.IsNullOrEmpty(mensagemPadrao) ? (ex?.Message ?? "Não foi possível efetuar a mudança de status.") : mensagemPadrao;

            return StatusChangeResult.Falha(statusCode: null, errorCode: null, erroPermanente: false, message: mensagem);
        }

        /// <summary>
        /// Asks the order's provider to cancel it. For Ifood orders it returns the service's bool;
        /// for other providers it returns true once the response passes ThrowWhenFalse. A missing
        /// record, a missing structured reason or a null provider response each throw, and every
        /// exception is logged and rethrown.
        /// </summary>
        public async Task<bool> SolicitarCancelamentoPedido(int orderIntegrationId, SolicitacaoCancelamentoParam param)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                if (orderIntegration == null)
                {
                    throw new Exception(
                        $"Pedido integrado não localizado: {orderIntegrationId}.");
                }

                // Ifood, Didi and Keeta need a structured reason in param.Tipo. Checking here,
                // before any branch, keeps the later Tipo.Codigo and Tipo.CodigoString reads from
                // meeting a null Tipo. Other providers use only param.Motivo, so Tipo may be null
                // for them.
                if ((orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood ||
                     orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Didi ||
                     orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Keeta) &&
                    param.Tipo == null)
                {
                    throw new InvalidOperationException(
                        $"Não foi possível solicitar o cancelamento: motivo estruturado obrigatório não informado para o provider {(OrderOriginProvider)orderIntegration.PROVIDERORIGIN}.");
                }

                IExecutionResponse resp = null;

                // The Ifood bool is returned as is, without the null check and ThrowWhenFalse
                // applied to the other providers.
                if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                {
                    var sucessoIfood = await _ifoodService.SolicitarCancelamentoPedido(orderIntegration, param.Tipo.Codigo, param.Motivo);

                    return sucessoIfood;
                }

                if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Didi)
                {
                    // Didi receives the numeric Codigo together with the free-text reason.
                    resp = await _didiService?.CancelarPedidoAsync(orderIntegrationId, param.Tipo.Codigo, param.Motivo);
                }
                else if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Keeta)
                {
                    // Keeta has no cancel call here: the cancellation is sent as a status change
                    // to Cancelled, with the reason code as text in Code and the free text as
                    // Justification.
                    var orderChangeModel = new OrderStatusChangeParam
                    {
                        Status = StatusOrderIntegration.Cancelled,
                        Code = param.Tipo.CodigoString,
                        Justification = param.Motivo
                    };

                    resp = await _keetaOrdersService?.AlterarStatusPedidoAsync(orderIntegrationId, orderChangeModel);
                }
                else
                {
                    // Every other provider, UberEats and Rappi included, goes to the custom API
                    // service with only the free-text reason.
                    resp = await _customApiService?.CancelarPedidoAsync(orderIntegrationId, param.Motivo);
                }

                // A null response becomes an exception naming the provider and the order, rather
                // than being passed to ThrowWhenFalse.
                if (resp == null)
                {
                    throw new Exception(
                        $"O provider {(OrderOriginProvider)orderIntegration.PROVIDERORIGIN} não retornou resposta para a solicitação de cancelamento do pedido {orderIntegrationId}.");
                }

                resp.ThrowWhenFalse();

                return true;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Only Ifood orders are forwarded; a missing record or any other provider returns false
        /// without a call.
        /// </summary>
        public async Task<bool> AceitarCancelamentoPedido(int orderIntegrationId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                var sucesso = false;

                if (orderIntegration != null && orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                {
                    sucesso = await _ifoodService.AceitarCancelamentoPedido(orderIntegration);
                }

                return sucesso;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Mirrors AceitarCancelamentoPedido for refusing: it returns false for missing records and
        /// non-Ifood providers without a call.
        /// </summary>
        public async Task<bool> NegarCancelamentoPedido(int orderIntegrationId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                var sucesso = false;

                if (orderIntegration != null && orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                {
                    sucesso = await _ifoodService.NegarCancelamentoPedido(orderIntegration);
                }

                return sucesso;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Returns the cancellation reasons for the order's provider. It returns null when the
        /// record is missing or the provider is not Ifood, Didi or Keeta. Only the Ifood call takes
        /// the record and is awaited; the Didi and Keeta lists are read synchronously without the
        /// order.
        /// </summary>
        public async Task<List<CancellationType>> ListaCodigosCancelamentos(int orderIntegrationId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                List<CancellationType> codigos = null;

                if (orderIntegration != null)
                {
                    if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                    {
                        codigos = await _ifoodService.ListaCodigosCancelamentos(orderIntegration);
                    }
                    else if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Didi)
                    {
                        codigos = _didiService.ListaCodigosCancelamentos();
                    }
                    else if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Keeta)
                    {
                        codigos = _keetaOrdersService.ListaCodigosCancelamentos();
                    }
                }

                return codigos;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        #region Servicos D.A.D.I

        /// <summary>
        /// Checks delivery availability at a coordinate, using the provider passed by the caller
        /// instead of a stored record. Only Ifood makes a call; UberEats and every other provider
        /// get the empty LiberacaoDeliveryModel created at the top, not null.
        /// </summary>
        public async Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(OrderOriginProvider provider, double latitude, double longitude)
        {
            var resposta = new LiberacaoDeliveryModel();

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        resposta = await _ifoodService.ObterLiberacaoDelivery(latitude, longitude);
                        break;
                    case OrderOriginProvider.UberEats:
                        break;
                }

                return resposta;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same check, keyed by a local order id. For OpenDeliveryLogistics the caller must pass
        /// openDeliveryOriginProvider, because reading .Value on an empty nullable throws
        /// InvalidOperationException, which the catch logs and rethrows. Providers other than Ifood
        /// and OpenDeliveryLogistics get a new empty model.
        /// </summary>
        public async Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(OrderOriginProvider provider, int localOrderId, OpenDeliveryOriginProvider? openDeliveryOriginProvider = null)
        {
            var resposta = new LiberacaoDeliveryModel();

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        resposta = await _ifoodService.ObterLiberacaoDelivery(localOrderId);
                        break;

                    case OrderOriginProvider.OpenDeliveryLogistics:
                        resposta = await _openDeliveryLogisticsService.ObterLiberacaoDeliveryAsync(openDeliveryOriginProvider.Value, localOrderId);
                        break;
                }

                return resposta;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sends a delivery order and its log to the Ifood service only; every other provider gets
        /// an empty RetornoSolicitacaoDeliveryModel.
        /// </summary>
        public async Task<RetornoSolicitacaoDeliveryModel> SolicitarEntregaDelivery(OrderOriginProvider provider, PedidoEntregaModel order, LogSobDemandaModel log)
        {
            var resposta = new RetornoSolicitacaoDeliveryModel();

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        resposta = await _ifoodService.EnviarPedidoDelivery(order, log);
                        break;
                    case OrderOriginProvider.UberEats:
                        break;
                }

                return resposta;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Requests a courier for a local order. Ifood receives the payment form and the log.
        /// OpenDeliveryLogistics receives the payment form but not the log, and it needs
        /// openDeliveryOriginProvider for the same .Value reason as ObterLiberacaoDelivery. Other
        /// providers return an empty model.
        /// </summary>
        public async Task<RetornoSolicitacaoDeliveryModel> SolicitarEntregador(OrderOriginProvider provider, int localOrderId, int localUserId, FormaPagamentoEntrega formaPagamento = null, LogSobDemandaModel log = null, OpenDeliveryOriginProvider? openDeliveryOriginProvider = null)
        {
            var resposta = new RetornoSolicitacaoDeliveryModel();

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        resposta = await _ifoodService.SolicitarEntregador(localOrderId, localUserId, formaPagamento, log);
                        break;

                    case OrderOriginProvider.OpenDeliveryLogistics:
                        resposta = await _openDeliveryLogisticsService.SolicitarEntregadorAsync(openDeliveryOriginProvider.Value, localOrderId, localUserId, formaPagamento);
                        break;
                }

                return resposta;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns false for providers other than Ifood and OpenDeliveryLogistics; the
        /// OpenDeliveryLogistics branch needs openDeliveryOriginProvider to be set.
        /// </summary>
        public async Task<bool> CancelarEntregador(OrderOriginProvider provider, int localOrderId, OpenDeliveryOriginProvider? openDeliveryOriginProvider = null)
        {
            var sucesso = false;

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        sucesso = await _ifoodService.CancelarEntregador(localOrderId);
                        break;

                    case OrderOriginProvider.OpenDeliveryLogistics:
                        sucesso = await _openDeliveryLogisticsService.CancelarEntregadorAsync(openDeliveryOriginProvider.Value, localOrderId);
                        break;
                }

                return sucesso;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Ifood only; other providers get an empty RastreamentoPedidoResponseModel instead of
        /// null.
        /// </summary>
        public async Task<RastreamentoPedidoResponseModel> RastrearPedido(OrderOriginProvider provider, int localOrderId)
        {
            var data = new RastreamentoPedidoResponseModel();

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        data = await _ifoodService.RastrearPedido(localOrderId);
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards acceptance of an address change to the Ifood service and then marks the
        /// OrderIntegration record Concluded.
        /// </summary>
        public async Task<bool> AceitarAlteracaoEnderecoEntrega(OrderOriginProvider provider, int localOrderId)
        {
            var data = false;

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        data = await _ifoodService.AceitarAlteracaoEnderecoEntrega(localOrderId);
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                // This runs for every provider and whatever bool came back, provided nothing
                // threw. It matches the record whose ID equals localOrderId.
                UpdateOrderIntegrationStatus(localOrderId, StatusOrderIntegration.Concluded);

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Unlike accepting or rejecting, requesting an address change leaves the stored status
        /// untouched and only returns the Ifood service's bool.
        /// </summary>
        public async Task<bool> SolicitarAlteracaoEnderecoEntrega(OrderOriginProvider provider, int localOrderId, EnderecoEntrega enderecoEntrega)
        {
            var data = false;

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        data = await _ifoodService.SolicitarAlteracaoEnderecoEntrega(localOrderId, enderecoEntrega);
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same shape as AceitarAlteracaoEnderecoEntrega: the rejection is forwarded for Ifood
        /// only, and the record is then marked Concluded.
        /// </summary>
        public async Task<bool> RejeitarAlteracaoEnderecoEntrega(OrderOriginProvider provider, int localOrderId)
        {
            var data = false;

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        data = await _ifoodService.RejeitarAlteracaoEnderecoEntrega(localOrderId);
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                UpdateOrderIntegrationStatus(localOrderId, StatusOrderIntegration.Concluded);

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Also ends by marking the record Concluded, whatever the provider and the returned bool.
        /// </summary>
        public async Task<bool> ConfirmarEnderecoUsuario(OrderOriginProvider provider, int localOrderId)
        {
            var data = false;

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        data = await _ifoodService.ConfirmarEnderecoUsuario(localOrderId);
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                UpdateOrderIntegrationStatus(localOrderId, StatusOrderIntegration.Concluded);

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Ifood only; other providers get an empty EntregaSeguraModel.
        /// </summary>
        public async Task<EntregaSeguraModel> ObterEntregaSegura(OrderOriginProvider provider, int localOrderId)
        {
            var data = new EntregaSeguraModel();

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        data = await _ifoodService.ObterEntregaSegura(localOrderId);
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// isEnderecoAnterior is only passed on to the Ifood service; other providers get an empty
        /// EnderecoEntrega.
        /// </summary>
        public async Task<EnderecoEntrega> ObterDadosEnderecoEntrega(OrderOriginProvider provider, int localOrderId, bool isEnderecoAnterior)
        {
            var data = new EnderecoEntrega();

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        data = await _ifoodService.ObterDadosEnderecoEntrega(localOrderId, isEnderecoAnterior);
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets STATUSORDER and UPDATEDAT on the record whose ID equals localOrderId and saves it
        /// through Update. A missing record is skipped without error, unlike the Get methods below,
        /// which throw.
        /// </summary>
        public void UpdateOrderIntegrationStatus(int localOrderId, StatusOrderIntegration statusOrderIntegration)
        {
            try
            {
                var data = _orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ID == localOrderId);

                if (data != null)
                {
                    data.STATUSORDER = statusOrderIntegration;
                    // DateTime.Now is the server's local time, not UTC.
                    data.UPDATEDAT = DateTime.Now;

                    _orderIntegrationRepositorio.Update(data);
                }
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Throws when no record has this ID; the catch logs that exception and rethrows it to the
        /// caller.
        /// </summary>
        public StatusOrderIntegration GetStatusOrderIntegration(int localOrderId)
        {
            try
            {
                var ret = _orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ID == localOrderId);

                if (ret == null) throw new Exception(string.Format("Não foi possivel encontrar o pedido/OrderId {0} em ORDERINTEGRATION ", localOrderId));

                return ret.STATUSORDER;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same lookup and not-found exception as GetStatusOrderIntegration, but returns the whole
        /// record.
        /// </summary>
        public OrderIntegration GetOrderIntegration(int localOrderId)
        {
            try
            {
                var ret = _orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ID == localOrderId);

                if (ret == null) throw new Exception(string.Format("Não foi possivel encontrar o pedido/OrderId {0} em ORDERINTEGRATION ", localOrderId));

                return ret;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the first event row whose ORDERINTEGRATIONID equals localOrderId and whose
        /// STATUSORDER equals the given status; no match throws. When several rows match, the
        /// repository decides which one comes first.
        /// </summary>
        public OrderIntegrationEvents GetOrderIntegrationEvents(int localOrderId, StatusOrderIntegration statusOrderIntegration)
        {
            try
            {
                var ret = _orderIntegrationEventsRepositorio.SelectFirstOrDeFault(x => x.ORDERINTEGRATIONID.Equals(localOrderId) && x.STATUSORDER == statusOrderIntegration);

                if (ret == null) throw new Exception(string.Format("Não foi possivel encontrar o evento referente ao pedido/OrderId {0} em OrderIntegrationEvent", localOrderId));

                return ret;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// For Ifood, loads the record with Select by the same id and tells the service that
        /// preparation started. A missing record or any other provider returns false without an
        /// exception.
        /// </summary>
        public async Task<bool> InformarInicioPreparoPedido(OrderOriginProvider provider, int localOrderId)
        {
            var data = false;

            try
            {
                switch (provider)
                {
                    case OrderOriginProvider.Ifood:
                        var order = _orderIntegrationRepositorio.Select(localOrderId);

                        if (order != null)
                        {
                            data = await _ifoodService.InformarInicioPreparoPedido(order);
                        }
                        break;

                    case OrderOriginProvider.UberEats:
                        break;
                }

                return data;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as AlterarStatusPedido. A missing record gives false, and Ifood
        /// orders return the service's bool. Other providers get the mapped status through their
        /// own service and give true once ThrowWhenFalse returns normally. Exceptions are logged
        /// and rethrown.
        /// </summary>
        public async Task<bool> EnviarDetalhesPedido(OrderStatus status, int orderIntegrationId)
        {
            try
            {
                bool sucesso = false;

                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);

                if (orderIntegration != null)
                {
                    if (orderIntegration.PROVIDERORIGIN == (int)OrderOriginProvider.Ifood)
                    {
                        sucesso = await _ifoodService.AlterarStatusPedido(status, orderIntegration);
                    }
                    else
                    {
                        var parametroAlteracao = new OrderStatusChangeParam();

                        switch (status)
                        {
                            case OrderStatus.Accepted:
                                parametroAlteracao.Status = StatusOrderIntegration.Confirmed;
                                break;

                            case OrderStatus.ReadyToPickup:
                                parametroAlteracao.Status = StatusOrderIntegration.ReadyToPickup;
                                break;

                            case OrderStatus.Dispatched:
                                parametroAlteracao.Status = StatusOrderIntegration.Dispatched;
                                break;
                        }

                        // Outside iFood, the status change goes to the service of the order's
                        // provider, and unlisted providers fall back to the custom API service.
                        IExecutionResponse retorno = null;

                        switch ((OrderOriginProvider)orderIntegration.PROVIDERORIGIN)
                        {
                            case OrderOriginProvider.Didi:
                                retorno = await _didiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                            case OrderOriginProvider.OpenDeliveryLogistics:
                                retorno = await _openDeliveryLogisticsService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                            case OrderOriginProvider.Keeta:
                                retorno = await _keetaOrdersService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                            default:
                                retorno = await _customApiService?.AlterarStatusPedidoAsync(orderIntegrationId, parametroAlteracao);
                                break;
                        }

                        // Like AlterarStatusPedido, sucesso becomes true only when this call
                        // returns without throwing.
                        retorno.ThrowWhenFalse();

                        sucesso = true;
                    }
                }

                return sucesso;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        #endregion
    }
}
