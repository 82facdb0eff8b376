/*
 * Implements the Didi order service. It reads the pending event feed for the configured shop and
 * hands it to the event processing in the other part of the class. It also sends status changes
 * and cancellations of integrated orders to the Didi API and supplies a fixed list of cancellation
 * reasons. Integrated orders are looked up by local ID through a repository built from the factory
 * in the constructor. Status changes are saved locally before Didi is told, while cancellations go
 * to Didi first and are recorded locally afterwards. ReceberEventosAsync, AlterarStatusPedidoAsync
 * and CancelarPedidoAsync catch every exception and return it inside their response object.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.RequestResults;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.RequestResults;
using DeliveryIntegration.Domain;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.EnumsConsumer;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Didi;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Service.Didi.Models;
using DeliveryIntegration.Service.Didi.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Infra.CrossCutting;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;

namespace DeliveryIntegration.Service.Didi.Services
{
    public partial class OrderDidiService : DidiBaseService, IOrderDidiService
    {
        /// <summary>
        /// When Didi rejects a status change, an error number in this set marks the failure as
        /// permanent, in addition to what IntegrationApiException.EhPermanente decides from the
        /// HTTP status code.
        /// </summary>
        private static readonly HashSet<string> CodigosPermanentesDidi = new HashSet<string>
        {
            "10001"
        };

        // Dependências
        private readonly IAuthDidiService2 _authDidiService;
        private readonly IAppSettingsService _appSettingsService;
        private readonly IApiOrderDidiService _apiOrderDidiService;
        private readonly IOrderDataService _orderDataService;
        private readonly IDidiDataService _didiDataService;
        private readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;

        /// <summary>
        /// The repository is created once per service instance, and the factory itself is not kept.
        /// </summary>
        public OrderDidiService(
            ILogger logger,
            IDHRepositoryFactory repFactory,
            IAuthDidiService2 authDidiService,
            IAppSettingsService appSettingsService,
            IApiOrderDidiService apiOrderDidiService,
            IOrderDataService orderDataService,
            IDidiDataService didiDataService)
            : base(logger)
        {
            _authDidiService = authDidiService;
            _appSettingsService = appSettingsService;
            _apiOrderDidiService = apiOrderDidiService;
            _orderDataService = orderDataService;
            _didiDataService = didiDataService;
            _orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
        }

        #region Eventos

        /// <summary>
        /// Reads the Didi settings and fetches pending events for the configured shop ID. If the
        /// first GetEventsAsync call throws, it is logged and repeated once; an exception from that
        /// second call is not caught here and reaches ReceberEventosAsync.
        /// </summary>
        private async Task<ListResponse<NewEventsResponse>> ObterEventosInternalAsync()
        {
            // Buscar eventos
            var config = _appSettingsService.Ler(9);
            var didiConfig = config.DidiConfig;
            SendResult resp;
            try
            {
                resp = await _apiOrderDidiService.GetEventsAsync(didiConfig.AppShopId);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                resp = await _apiOrderDidiService.GetEventsAsync(didiConfig.AppShopId);
            }

            try
            {
                // Each validation failure throws RuleValidationException, which the first handler
                // below turns into an error list response.
                if (resp == null)
                    throw new RuleValidationException("Não foi possível obter uma resposta válida dos eventos disponíveis");

                // Checar se foi retornado token inválido
                if (resp.StatusCode == HttpCodes.Unauthorized401)
                    throw new RuleValidationException(Mensagens.FalhaTokenApiOrderIntegration);

                if (string.IsNullOrEmpty(resp.Content))
                    throw new RuleValidationException("Não foi possível listar os eventos disponíveis");

                // The deserialized list is wrapped in ListRequestResult to reuse its IsSuccess
                // check; a failure there is rethrown as a plain Exception, so the generic handler
                // also logs the raw body.
                var result = new ListRequestResult<NewEventsResponse>(resp.Content.DeserializeToObject<List<NewEventsResponse>>());
                {
                    if (!result.IsSuccess())
                        throw new Exception(result.ReasonPhrase);

                    return new ListResponse<NewEventsResponse>(result.Items);
                }
            }
            catch (RuleValidationException ex)
            {
                _logger?.WriteException(ex);
                return new ListResponse<NewEventsResponse>(ex);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                // The raw body is logged only for non-validation failures, such as a body that
                // fails to deserialize.
                _logger?.WriteInfo(resp?.Content);
                return new ListResponse<NewEventsResponse>(ex);
            }
        }

        /// <summary>
        /// Fetches events and processes them, returning the events that produced a record. A failed
        /// fetch is turned into an exception by ThrowWhenFalse and returned as an error response.
        /// </summary>
        public async Task<ListResponse<EventoModel>> ReceberEventosAsync()
        {
            try
            {
                List<EventoModel> modelo = new List<EventoModel>();

                var listRespEventos = await ObterEventosInternalAsync();
                listRespEventos.ThrowWhenFalse();

                // A null or empty event list is not an error: an alert is logged and an empty
                // successful list is returned.
                if (listRespEventos.Model?.Any() ?? false)
                {
                    // If processing throws partway, for example on a failed acknowledgement or a
                    // missing token, the events already processed in this batch are not returned;
                    // the response carries only the exception.
                    modelo = await ProcessarEventosInternalAsync(listRespEventos.Model.ToList());
                }
                else
                {
                    _logger?.WriteAlert("Sem eventos");
                }

                return new ListResponse<EventoModel>(modelo);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                return new ListResponse<EventoModel>(ex);
            }
        }

        #endregion

        #region Pedido

        /// <param name="orderIntegrationID">É o ID do banco da aplicação de integração dos pedidos integrados !!!</param>
        public async Task<IExecutionResponse> AlterarStatusPedidoAsync(int orderIntegrationID, OrderStatusChangeParam param)
        {
            // Loads the integrated order by local ID, saves the new status locally, then notifies
            // Didi only when the status maps to a Didi URL. A failed local save stops before Didi
            // is called, but a Didi failure after the save leaves the local status already
            // changed.
            try
            {
                // Na consulta de outros status, o ID é o ID do banco da aplicação de integração dos pedidos integrados
                var orderAux = _orderIntegrationRepositorio.Select(orderIntegrationID);
                // A missing integrated order is always reported as a permanent error.
                if (orderAux == null)
                    throw new IntegrationApiException(
                        statusCode: null,
                        errorCode: null,
                        message: $"Pedido integrado não localizado: {orderIntegrationID}.",
                        erroPermanente: true,
                        origem: null,
                        aceitaIntegracao: false
                    );

                if (!_orderDataService.AtualizarStatus(orderAux.ID, param))
                    throw new Exception($"Não foi possível atualizar o status do pedido integrado: {orderAux.ID}.");

                var statusparam = new ChangeStatusParam
                {
                    Status = param.Status,
                    Url = DidiFunctions.RetornaUrlStatus(param.Status)
                };

                // Notificar DiDi sobre a alteração de status
                if (!string.IsNullOrEmpty(statusparam.Url))
                {
                    var token = await _authDidiService.ObterToken();
                    var resposta = await _apiOrderDidiService.ChangeOrderStatusAsync(token, orderAux.ORIGINALID.ToInt64(), statusparam);
                    // With a null or empty response, permanence depends only on the HTTP status
                    // code, and on a null status code when there is no response at all.
                    if (resposta == null || string.IsNullOrEmpty(resposta.Content))
                        throw new IntegrationApiException(
                            statusCode: resposta?.StatusCode,
                            errorCode: null,
                            message: $"Não foi possível enviar a atualização do status do pedido integrado: {orderAux.ID}.",
                            erroPermanente: IntegrationApiException.EhPermanente(resposta?.StatusCode),
                            origem: null,
                            aceitaIntegracao: false
                        );

                    var response = ApiResponseHelper.Deserialize<object>(resposta.Content);
                    if (!response.IsSuccess)
                    {
                        string errorNum = response.ErrorNumber.ToString();
                        // For example, a rejection whose error number is 10001 is permanent even
                        // when EhPermanente judges the HTTP status to be temporary.
                        bool permanente = CodigosPermanentesDidi.Contains(errorNum)
                            || IntegrationApiException.EhPermanente(resposta.StatusCode);
                        throw new IntegrationApiException(
                            statusCode: resposta.StatusCode,
                            errorCode: errorNum,
                            message: $"Error {response.ErrorNumber}: {response.ErrorMessage}",
                            erroPermanente: permanente,
                            origem: null,
                            aceitaIntegracao: false
                        );
                    }
                }

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <param name="orderIntegrationID">É o ID do banco da aplicação de integração dos pedidos integrados !!!</param>
        /// <param name="motivoid">Id do motivo do cancelamento</param>
        /// <param name="motivo">motivo em texto</param>
        public async Task<IExecutionResponse> CancelarPedidoAsync(int orderIntegrationID, int motivoid, string motivo)
        {
            // Sends the cancellation to Didi with the reason ID and text, then records a local
            // cancelled event keyed by the Didi order ID. If the local step fails after Didi has
            // accepted, an error is returned even though Didi has already applied the
            // cancellation.
            try
            {
                // Na consulta de canceladas, o ID é o ID do banco da aplicação de integração dos pedidos integrados
                var orderAux = _orderIntegrationRepositorio.Select(orderIntegrationID);
                if (orderAux == null)
                    throw new RuleValidationException($"Pedido integrado não localizado: {orderIntegrationID}.");

                var statusparam = new ChangeStatusParam
                {
                    Status = StatusOrderIntegration.Cancelled,
                    ReasonId = motivoid,
                    Reason = motivo,
                    Url = DidiFunctions.RetornaUrlStatus(StatusOrderIntegration.Cancelled)
                };

                var token = await _authDidiService.ObterToken();
                var resposta = await _apiOrderDidiService.ChangeOrderStatusAsync(token, orderAux.ORIGINALID.ToInt64(), statusparam);
                if (resposta == null || string.IsNullOrEmpty(resposta.Content))
                    throw new RuleValidationException($"Não foi possível enviar a atualização do status do pedido integrado: {orderAux.ID}.");

                // Unlike the status change above, the cancellation response is read with bool as
                // its data type, and a rejection is thrown as a plain Exception with no permanence
                // flag.
                var response = ApiResponseHelper.Deserialize<bool>(resposta.Content);
                if (!response.IsSuccess)
                    throw new Exception($"Error {response.ErrorNumber}: {response.ErrorMessage}");

                // A null result from CriarEventoCancelado counts as a failure to record the
                // cancellation.
                if (!_orderDataService.CriarEventoCancelado(orderAux.ORIGINALID, null, motivo).HasValue)
                    throw new RuleValidationException($"Não foi possível atualizar o status do pedido integrado: {orderAux.ID}.");

                return new ExecutionResponse();
            }
            catch (RuleValidationException ex)
            {
                _logger?.WriteException(ex);
                // Validation failures are returned as a plain false result with the message, while
                // other exceptions are wrapped whole in the response below.
                return new ExecutionResponse(false, ex.Message);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        // @@ DIDI NÃO MANDA OS CÓDIGOS POR API.
        public List<CancellationType> ListaCodigosCancelamentos()
        {
            // A new list is built on every call, and every entry passes null as its third
            // argument.
            return new List<CancellationType>
            {
                // OS CÓDIGOS SEGUEM A ORDEM QUE FOI RECEBIDO NO CONTRATO
                new CancellationType(1010, "Item indisponível", null),
                new CancellationType(1020, "Restaurante fechado", null),
                new CancellationType(1030, "O restaurante está com muitos pedidos e não consegue atender no momento", null),
                new CancellationType(1040, "Incapaz de produzir o pedido por queda de energia ou água", null),
                new CancellationType(1050, "Cancelamento solicitado pelo cliente", null),
                new CancellationType(1060, "Sem entregador disponível", null),
                new CancellationType(1080, "Outra razão", null),
            };
        }

        #endregion
    }
}
