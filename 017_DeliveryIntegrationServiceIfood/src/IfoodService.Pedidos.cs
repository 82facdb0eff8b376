/*
 * Pulls iFood events and stores each new order as a local integration record, and sends order
 * state changes back to iFood: confirmation, ready for pickup, dispatch, start of preparation, and
 * cancellation requests and answers. Every outbound call gets a token from TokenIfood() and uses
 * the record's ORIGINALID as the iFood order id. Where the local record changes, the remote call
 * runs first and the repository write follows only when the call succeeds. Errors are logged and
 * rethrown, except in ReceberEventosAsync, which returns them inside a failed ListResponse.
 * MerchantId and LerTokenRenovadoPorOutroFluxo read IfoodConfig through _appSettingsService.
 */
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Service.Ifood.Interfaces;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Threading.Tasks;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using NewEnums = DeliveryIntegration.Domain.Enumerators;
using OrderIntEntity = DeliveryIntegration.Domain.Entities.OrderIntegration;
using OrderIntEventsEntity = DeliveryIntegration.Domain.Entities.OrderIntegrationEvents;
using OrderIntFaultItemEntity = DeliveryIntegration.Domain.Entities.OrderIntegrationFaultItem;
using OrderIntJsonEntity = DeliveryIntegration.Domain.Entities.OrderIntegrationJson;
using OrderIntLocalLinkEntity = DeliveryIntegration.Domain.Entities.OrderIntegrationLocalLink;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class IfoodService : IFoodServiceBase, IIfoodService
    {
        /// <summary>
        /// Entry point for polling: fetches pending events, hands them to
        /// ProcessarEventosInternalAsync and wraps the processed models, so callers never see an
        /// exception from this method.
        /// </summary>
        public async Task<ListResponse<EventoModel>> ReceberEventosAsync()
        {
            try
            {
                List<EventoModel> modelo = new List<EventoModel>();

                var eventosResponse = await ObterEventosInternalAsync();

                // A null response and an unsuccessful one both throw here, and the catch below
                // turns them into a failed ListResponse carrying the exception.
                if (eventosResponse == null)
                    throw new ResponseException("Não foi possível verificar os eventos.");

                if (!eventosResponse.Success)
                    throw new ResponseException("Ocorreu um erro ao verificar os eventos.");

                // An empty or null event list is not an error: it logs an alert and returns a
                // successful response with an empty list.
                if (eventosResponse.Model?.Any() == true)
                {
                    modelo = await ProcessarEventosInternalAsync(eventosResponse.Model?.ToList());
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

        /// <summary>
        /// Returns false without touching the local record when iFood refuses the confirmation;
        /// exceptions from the call are logged and rethrown.
        /// </summary>
        public async Task<bool> ConfirmarPedido(OrderIntEntity orderIntegration, int? orderLocalId, int localUserId, string machine)
        {
            try
            {
                // The confirmation is sent first, so a failed or refused call leaves the local
                // record unchanged and writes no local link.
                var result = await _orderIfoodService.ConfirmAnOrder(await TokenIfood(), orderIntegration.ORIGINALID);
                if (!result.Success)
                    return false;

                // Marking the record integrated and Confirmed happens only after iFood accepted
                // the confirmation, so the local state never runs ahead of the provider here.
                orderIntegration.ISINTEGRATED = true;
                orderIntegration.STATUSORDER = NewEnums.StatusOrderIntegration.Confirmed;
                _orderIntegrationRepositorio.Update(orderIntegration);

                // The local link is written only when a local order id is given; without it the
                // record is still confirmed, just not tied to a local order.
                if (orderLocalId.HasValue)
                {
                    var orderIntegrationLocalLink = new OrderIntLocalLinkEntity
                    {
                        ORDERINTEGRATIONID = orderIntegration.ID,
                        LOCALORDERID = orderLocalId.ToInt32(),
                        LOCALUSERID = localUserId,
                        MACHINEHARDWAREID = machine,
                        INSERTEDAT = DateTime.Now
                    };
                    _orderIntegrationLocalLinkRepositorio.Insert(orderIntegrationLocalLink);
                }
                // Always true at this point, since the unsuccessful case returned earlier.
                return result.Success;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Only ReadyToPickup and Dispatched reach iFood; for any other status resposta stays null,
        /// no call is made, UPDATEDAT is still refreshed and the method returns true.
        /// </summary>
        public async Task<bool> AlterarStatusPedido(OrderStatus status, OrderIntEntity orderIntegration)
        {
            try
            {
                SendResult resposta = null;
                // The new status is assigned on the entity right after each call and before its
                // result is checked; on a failed response the exception below skips the repository
                // update, but the in-memory entity already holds the new status.
                switch (status)
                {
                    case OrderStatus.ReadyToPickup:
                        resposta = await _orderIfoodService.ReadyToPickup(await TokenIfood(), orderIntegration.ORIGINALID);
                        orderIntegration.STATUSORDER = NewEnums.StatusOrderIntegration.ReadyToPickup;
                        break;
                    case OrderStatus.Dispatched:
                        resposta = await _orderIfoodService.DispatchAnOrder(await TokenIfood(), orderIntegration.ORIGINALID);
                        orderIntegration.STATUSORDER = NewEnums.StatusOrderIntegration.Dispatched;
                        break;
                }
                // EhPermanente classifies the HTTP status code, so callers can tell from the
                // exception whether a retry makes sense.
                if (resposta != null && !resposta.Success)
                {
                    // Falha real do iFood deve virar falha de envio, não um sucesso silencioso.
                    throw new IntegrationApiException(resposta.StatusCode, null,
                        $"Não foi possível enviar a atualização do status do pedido iFood: {orderIntegration.ID}.",
                        IntegrationApiException.EhPermanente(resposta.StatusCode), null, false);
                }
                orderIntegration.UPDATEDAT = DateTime.Now;
                _orderIntegrationRepositorio.Update(orderIntegration);
                // Returns the call's Success when a call was made, and true when no call was
                // needed.
                return resposta?.Success ?? true;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The int cancellation type is cast straight to CancellationCodeEnum; a C# enum cast
        /// accepts any integer, so the value is passed on as given.
        /// </summary>
        public async Task<bool> SolicitarCancelamentoPedido(OrderIntEntity orderIntegration, int tipoCancelamento, string motivo)
        {
            try
            {
                var resposta = await _orderIfoodService.RequestToCancel(await TokenIfood(), orderIntegration.ORIGINALID, motivo, (Enumerators.CancellationCodeEnum)tipoCancelamento);
                if (!resposta.Success)
                {
                    // Inclui o corpo da resposta no erro, para preservar o motivo da recusa do iFood.
                    throw new IntegrationApiException(resposta.StatusCode, null,
                        $"Não foi possível solicitar o cancelamento do pedido iFood {orderIntegration.ID}: {resposta.Content}",
                        IntegrationApiException.EhPermanente(resposta.StatusCode),
                        "Ifood", false);
                }
                // The local status becomes CancellationRequested only after iFood accepted the
                // request; the cancellation itself is still pending on the provider side.
                orderIntegration.STATUSORDER = NewEnums.StatusOrderIntegration.CancellationRequested;
                orderIntegration.UPDATEDAT = DateTime.Now;
                _orderIntegrationRepositorio.Update(orderIntegration);
                return true;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Only informs iFood and returns its Success; the local record is neither changed nor
        /// saved, and a refused call returns false instead of throwing.
        /// </summary>
        public async Task<bool> AceitarCancelamentoPedido(OrderIntEntity orderIntegration)
        {
            try
            {
                var result = await _orderIfoodService.AcceptCancellation(await TokenIfood(), orderIntegration.ORIGINALID);
                return result.Success;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as AceitarCancelamentoPedido: no local update, and a refusal comes back as
        /// false.
        /// </summary>
        public async Task<bool> NegarCancelamentoPedido(OrderIntEntity orderIntegration)
        {
            try
            {
                var result = await _orderIfoodService.DenyCancellation(await TokenIfood(), orderIntegration.ORIGINALID);
                return result.Success;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Maps iFood's cancellation reasons to CancellationType codes; an empty result is treated
        /// as "this order can't be cancelled" and raised as an exception rather than returned as an
        /// empty list.
        /// </summary>
        public async Task<List<CancellationType>> ListaCodigosCancelamentos(OrderIntEntity orderIntegration)
        {
            try
            {
                List<CancellationType> listaCodigosCancelamentos = new List<CancellationType>();
                var result = await _orderIfoodService.CancellationReasons(await TokenIfood(), orderIntegration.ORIGINALID);

                if (!result.Success)
                {
                    // Se o corpo veio vazio, devolve uma mensagem com o código HTTP em vez de string vazia.
                    var mensagemErro = string.IsNullOrWhiteSpace(result.Content)
                        ? $"O iFood não respondeu aos motivos de cancelamento do pedido {orderIntegration.ID} (HTTP {result.StatusCode})."
                        : result.Content;

                    throw new IntegrationApiException(result.StatusCode, null, mensagemErro,
                        IntegrationApiException.EhPermanente(result.StatusCode),
                        "Ifood", false);
                }

                // A successful but empty body yields no reasons, which falls through to the
                // empty-list exception below.
                var cancellationReasons = string.IsNullOrWhiteSpace(result.Content)
                    ? null
                    : result.ContentToObject<List<CancellationReason>>(withDefaultOptions: false);

                if (cancellationReasons != null)
                {
                    foreach (var item in cancellationReasons)
                    {
                        listaCodigosCancelamentos.Add(new CancellationType
                        {
                            Codigo = item.cancelCodeId,
                            Descricao = item.description
                        });
                    }
                }
                
                // Reached both when the body was empty and when it held an empty array.
                if (listaCodigosCancelamentos.Count == 0)
                {
                    throw new Exception("Não há motivos de cancelamento disponíveis porque o pedido não pode ser cancelado.");
                }

                return listaCodigosCancelamentos;
            }
            catch (IntegrationApiException apiEx)
            {
                _logger?.WriteException(apiEx);
                // The IntegrationApiException thrown above lands in this catch, so HTTP 400 and
                // 404 become readable messages; exceptions thrown inside a catch are not caught by
                // the sibling catch below, so they are logged only once.
                switch (apiEx.StatusCode)
                {
                    case 400:
                        throw new Exception("Parâmetros enviados incorretamente ou o pedido já foi cancelado.");

                    case 404:
                        throw new Exception("O pedido não foi encontrado no provedor iFood.");
                }

                // Other status codes keep the original IntegrationApiException with its permanence
                // flag.
                throw;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reports the start of preparation and returns iFood's Success; the local record's status
        /// is not changed here.
        /// </summary>
        public async Task<bool> InformarInicioPreparoPedido(OrderIntEntity orderIntegration)
        {
            try
            {
                var result = await _orderIfoodService.StartPreparation(await TokenIfood(), orderIntegration.ORIGINALID);
                return result.Success;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        // Se o registro já traz um token válido e diferente do que estava em uso, retoma com o token novo.
        private string LerTokenRenovadoPorOutroFluxo(IfoodConfig lido)
        {
            // Rereads the stored configuration instead of using lido, so a token saved by another
            // flow after lido was loaded is seen.
            var atual = _appSettingsService.Ler((short)OrderOriginProvider.Ifood).IfoodConfig;
            // All three conditions must hold: a non-empty stored token, different from the one in
            // use, with an expiry still in the future. Example: lido holds token A, storage holds
            // token B expiring later today, so B is returned; if B had already expired, null is
            // returned and the caller handles the failed renewal.
            var renovado = !string.IsNullOrEmpty(atual?.AccessToken) && atual.AccessToken != lido.AccessToken
                && atual.TokenExpiresIn.HasValue && atual.TokenExpiresIn.Value > DateTime.Now;

            if (!renovado)
            {
                return null;
            }

            _logger?.WriteInfo("[iFood] Renovação do token recusada, mas outro fluxo já tinha renovado: segue com o token novo.");
            return atual.AccessToken;
        }

        // Com listarTodos=true devolve todos os merchantIds configurados separados por vírgula.
        // O padrão é o primeiro id.
        public string MerchantId(bool listarTodos = false)
        {
            // Reads the configuration on every call, so a change to the configured merchants shows
            // up without restarting.
            var ifoodConfig = _appSettingsService.Ler((short)NewEnums.OrderOriginProvider.Ifood).IfoodConfig;

            var merchantIds = ifoodConfig?.MerchantsIds;

            if (listarTodos) return DeliveryIntegration.Infra.CrossCutting.Utils.MerchantUtils.GetConfiguredIdsCsv(merchantIds);

            return DeliveryIntegration.Infra.CrossCutting.Utils.MerchantUtils.GetFirstId(merchantIds);
        }

        /// <summary>
        /// Fetches full order details for a placed-order event, converts them to the local model,
        /// builds the integration record with its fault items, first event and both JSON forms, and
        /// saves everything with one Insert.
        /// </summary>
        private async Task<int> CriarNovoPedidoInternalAsync(NewEventsResponse evento)
        {
            // Declared outside the try so the catch can log the raw iFood body when parsing or
            // conversion fails.
            SendResult response = null;
            try
            {
                var result = await _orderIfoodService.GetOrderDetails(await TokenIfood(), evento.orderId);
                response = result;

                if (string.IsNullOrEmpty(result?.Content))
                    throw new Exception("Não foi possível acessar os detalhes do pedido.");

                var pedido = result.ContentToObject<OrderDetailsResponse>(withDefaultOptions: false);
                var modelo = ConverterPedidoIfoodEmPedidoConsumer(evento, pedido);

                // ISIMPORTED is true only for the "POS" sales channel. ISSHIPPABLE is false only
                // when deliveredBy is exactly "IFOOD"; a missing delivery block gives null, which
                // differs from "IFOOD", so it counts as shippable.
                var orderIntegration = new OrderIntEntity
                {
                    ORIGINALID = pedido.id,
                    PROVIDERORIGIN = (short)NewEnums.OrderOriginProvider.Ifood,
                    INTEGRATIONEVENTID = evento.id,
                    STATUSORDER = NewEnums.StatusOrderIntegration.Placed,
                    ISINTEGRATED = false,
                    ISIMPORTED = pedido.salesChannel == "POS",
                    INSERTEDAT = DateTime.Now,
                    ISSHIPPABLE = pedido.delivery?.deliveredBy != "IFOOD"
                };
                if ((pedido.merchant != null) && (!string.IsNullOrEmpty(pedido.merchant.id)))
                    orderIntegration.MERCHANTID = pedido.merchant.id;
                if (!string.IsNullOrEmpty(pedido.displayId))
                {
                    orderIntegration.DISPLAYID = pedido.displayId;
                }

                // Every item or sub-item without a LocalId, meaning it has no local match, becomes
                // a fault item for manual review; LOCALREFERENCEID is therefore always null on
                // these rows.
                foreach (var item in modelo.Items)
                {
                    if (!item.LocalId.HasValue)
                    {
                        orderIntegration.FAULTITEMS.Add(new OrderIntFaultItemEntity
                        {
                            ORDERINTEGRATIONID = orderIntegration.ID,
                            INTEGRATIONITEMID = item.ExternalId,
                            INTEGRATIONTOPITEMID = "",
                            LOCALREFERENCEID = item.LocalId?.ToString(),
                            NAME = item.Name,
                            QUANTITY = item.Quantity,
                            PRICE = item.ItemPrice,
                            FAULTDETAILS = item.Observations,
                            REVIEWED = false,
                            INSERTEDAT = DateTime.Now
                        });
                    }
                    // Sub-items are checked even when their parent is unmapped; the parent's
                    // ExternalId is kept as INTEGRATIONTOPITEMID only when the parent itself is
                    // mapped, otherwise it is empty.
                    foreach (var subItem in item.SubItens)
                    {
                        if (!subItem.LocalId.HasValue)
                        {
                            orderIntegration.FAULTITEMS.Add(new OrderIntFaultItemEntity
                            {
                                ORDERINTEGRATIONID = orderIntegration.ID,
                                INTEGRATIONITEMID = subItem.ExternalId,
                                INTEGRATIONTOPITEMID = item.LocalId.HasValue ? item.ExternalId : "",
                                LOCALREFERENCEID = subItem.LocalId?.ToString(),
                                NAME = subItem.Name,
                                QUANTITY = subItem.Quantity,
                                PRICE = subItem.ItemPrice,
                                FAULTDETAILS = subItem.Observations,
                                REVIEWED = false,
                                INSERTEDAT = DateTime.Now
                            });
                        }
                    }
                }

                // One unmapped item or sub-item is enough for PendingReview; for example, two
                // mapped items with one unmapped sub-item give one fault row and PendingReview.
                orderIntegration.STATUSITEMS = orderIntegration.FAULTITEMS.Count > 0 ? NewEnums.StatusItemsOrderIntegration.PendingReview : NewEnums.StatusItemsOrderIntegration.AllIntegrated;

                orderIntegration.EVENTS.Add(new OrderIntEventsEntity
                {
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    ORDEREVENTID = evento.id,
                    STATUSORDER = NewEnums.StatusOrderIntegration.Placed,
                    DETAILS = "",
                    INSERTEDAT = DateTime.Now
                });

                // Keeps both the raw iFood order and the converted model, so the conversion can be
                // checked later against its source.
                orderIntegration.JSON = new OrderIntJsonEntity
                {
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    ORIGINALJSON = pedido.SerializeToString(withDefaultOptions: false),
                    PROCESSEDJSON = modelo.SerializeToString(withDefaultOptions: false),
                    INSERTEDAT = DateTime.Now
                };

                // Fault items, the event and the JSON are attached through the entity's navigation
                // properties and saved in this single Insert.
                _orderIntegrationRepositorio.Insert(orderIntegration);
                return orderIntegration.ID;
            }
            catch (Exception ex)
            {
                // Logs the raw response body next to the exception, then rethrows so the caller
                // still sees the failure.
                _logger?.WriteException(ex);
                _logger?.WriteInfo(response?.Content);
                throw;
            }
        }
    }
}
