/*
 * Turns a batch of iFood order events into local order and tracking records, and acknowledges each
 * event back to iFood separately. ProcessarEventosInternalAsync walks the events in the order
 * given and branches on fullCode to a data-service or repository call. It collects one EventoModel
 * per handled event, holding either the stored id or the caught exception. A per-event flag
 * decides whether AcknowledgeEvents is called right after that event, so one failing event does
 * not hold back acknowledgements for the others. Handshake dispute and settlement events go
 * through CriarEventosHandShake, which also keeps a JSON history of the negotiation in the order's
 * cancellation row.
 */
using DeliveryIntegration.Domain.Enumerators;
using OrderIntegrationOrigem = DeliveryIntegration.Domain.Enumerators.OrderOriginProvider;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Models.Handshake;
using DeliveryIntegration.Service.Ifood.Mappers;
using DeliveryIntegration.Service.Ifood.Models.Handshake;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Infra.CrossCutting;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Service.Consumer.Interfaces;
using DeliveryIntegration.Service.Ifood.Interfaces;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class IfoodService : IFoodServiceBase, IIfoodService
    {

        /// <summary>
        /// Handles the events one at a time and returns the EventoModel list to the caller. A
        /// handled event adds an entry on success (with the id from its storage call) or on failure
        /// (with the exception). PLACED is the exception to this: it adds nothing for an order
        /// already stored or for a unique-key violation. An empty input returns an empty list and
        /// makes no call to iFood.
        /// </summary>
        private async Task<List<EventoModel>> ProcessarEventosInternalAsync(List<NewEventsResponse> events)
        {
            // Entries appear in input order. One event may add no entry, one entry or, in the
            // CANCELLED case, two.
            List<EventoModel> eventosProcessados = new List<EventoModel>();
            // Declared outside the loop but reset at the start of each iteration. Its value only
            // matters for the event currently being handled.
            bool notificarAck = false;

            // Events are processed sequentially. Every awaited call for one event, including its
            // acknowledgement, finishes before the next event starts.
            foreach (var evento in events)
            {
                EventoModel eventoProcessado = null;
                // The reset keeps a true value from the previous event from carrying over. Each
                // case sets the flag to true only after its storage call and the list add have
                // succeeded.
                notificarAck = false;
                // fullCode is matched against exact uppercase literals. Any code not listed below,
                // including a known code in different casing, goes to default and is acknowledged
                // without being stored.
                switch (evento.fullCode)
                {
                    // PLACED is the only case that creates a local order. It also has the only
                    // duplicate handling before and after the insert.
                    case "PLACED":

                        try
                        {
                            // Duplicate check before creating the order: looks for an existing
                            // integration row by the iFood origin and the iFood order id. On a hit
                            // nothing is created and no model is added, but the event is still
                            // acknowledged below.
                            var eventoRepetido = _orderIntegrationRepositorio.SelectWithIncludesPorOriginalId((short)OrderIntegrationOrigem.Ifood, evento.orderId);
                            if (eventoRepetido == null)
                            {
                                // Creates the local order from the event and returns its id. That
                                // id goes into the Placed EventoModel so the caller can link the
                                // event to the stored order.
                                var id = await CriarNovoPedidoInternalAsync(evento);

                                // Criar is called with an id here and with an exception in the
                                // catch blocks. Both overloads produce the model for the same
                                // status.
                                eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Placed, id);
                                eventosProcessados.Add(eventoProcessado);
                            }

                            // Reached both for a new order and for a duplicate, so a PLACED event
                            // for an order already stored is acknowledged as well.
                            notificarAck = true;
                            break;
                        }
                        catch (DbUpdateException exDbUp)
                        {
                            // A DbUpdateException whose inner exception text names the
                            // UK_OI_ORIGINALID_ORIGIN constraint shows that a row for this order
                            // id and origin already exists, so the event is acknowledged. Any
                            // other DbUpdateException leaves the event unacknowledged and adds no
                            // model and no log entry.
                            if (exDbUp.InnerException.ToString().Contains("UK_OI_ORIGINALID_ORIGIN"))
                            {
                                notificarAck = true;
                            }
                            break;
                        }
                        catch (Exception ex)
                        {
                            // Any other failure produces an error EventoModel, and the event stays
                            // unacknowledged. PLACED is the only case that writes the exception to
                            // _logger; the other cases only carry it in the returned model.
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Placed, ex);
                            eventosProcessados.Add(eventoProcessado);
                            _logger?.WriteException(ex);
                            break;
                        }
                    case "CONFIRMED":
                        //Id interno do evento foi atribuído no repositorio.

                        try
                        {
                            // Stores the confirmation against the iFood order id and event id. The
                            // returned id goes into the Confirmed model. As in every case after
                            // this one, the acknowledgement flag is set only after this call and
                            // the list add succeed.
                            var id = _orderDataService.CriarEventoConfirmacao(evento.orderId, evento.id);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Confirmed, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            // This failure path is the same in all the single-call cases: a model
                            // built from the exception with the same status, no log entry and no
                            // acknowledgement.
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Confirmed, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "READY_TO_PICKUP":

                        try
                        {
                            // READY_TO_PICKUP goes through the general event call and is recorded
                            // under PickUpAreaPlaced, so the local status name differs from the
                            // iFood code.
                            var id = _orderDataService.CriarEventoGeral(evento.orderId, evento.id, StatusOrderIntegration.PickUpAreaPlaced);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PickUpAreaPlaced, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PickUpAreaPlaced, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DISPATCHED":
                        //Pode / deve ser usado pelo sistema receptor para iniciar algum processo de expedição.

                        try
                        {
                            // Uses the same general call as READY_TO_PICKUP and differs only in
                            // passing Dispatched as the status.
                            var id = _orderDataService.CriarEventoGeral(evento.orderId, evento.id, StatusOrderIntegration.Dispatched);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Dispatched, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Dispatched, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CONCLUDED":

                        try
                        {
                            // CONCLUDED has its own storage call taking only the order id and
                            // event id, unlike the tracking cases, which receive the whole event.
                            var id = _orderDataService.CriarEventoConclusao(evento.orderId, evento.id);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Concluded, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Concluded, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CANCELLED":
                        //O evento CONCLUDE não é disparado!
                        try
                        {
                            // Stores the cancellation and returns a nullable id. The id is then
                            // used as an order-integration id for the shipping lookup below.
                            var id = _orderDataService.CriarEventoCancelado(evento.orderId, evento.id);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Cancelled, id);
                            // The Cancelled entry is added before the on-demand step. If that step
                            // throws, the catch adds a second, error entry for the same event, and
                            // the event is not acknowledged.
                            eventosProcessados.Add(eventoProcessado);

                            //Cancelamento sob demanda
                            if (id.HasValue && _orderShippingRepositorio.SelectPorOrderIntegration(id.ToInt32()) != null)
                            {
                                // Reached only when the id has a value and a shipping row exists
                                // for it. Without an id, the short-circuit && skips the shipping
                                // lookup entirely.
                                var logSobDemanda = new LogSobDemandaModel();
                                logSobDemanda.CodigoPedidoIfood = evento.orderId;
                                // The status text is a fixed literal; only the iFood order code
                                // and this status identify the record sent.
                                logSobDemanda.Status = "Cancelado";

                                // Awaited before the flag is set, so the cancellation is
                                // acknowledged only after the on-demand log call returns without
                                // throwing.
                                await RegistrarLogSobDemanda(logSobDemanda);
                            }

                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Cancelled, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CANCELLATION_REQUESTED":
                        //Código: REQ

                        try
                        {
                            // CANCELLATION_REQUESTED and CONSUMER_CANCELLATION_REQUESTED call the
                            // same method and both record CancellationRequested, so the returned
                            // models do not tell the two codes apart.
                            var id = _orderDataService.CriarEventoSolicitacaoCancelamento(evento.orderId, evento.id);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.CancellationRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.CancellationRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CANCELLATION_REQUEST_FAILED":
                        //Código: CAF

                        try
                        {
                            // Generic tracking path: CriarEventoTracking receives the whole event
                            // and the local status. The third argument is false here, in both
                            // consumer-cancellation outcomes and in ASSIGN_DRIVER. It is true for
                            // the three driver-request codes and COLLECTED. Elsewhere it is left
                            // out. What it changes is decided inside CriarEventoTracking.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.CancellationRequestFailed, false);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.CancellationRequestFailed, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.CancellationRequestFailed, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CONSUMER_CANCELLATION_REQUESTED":
                        //Consumidor solicita cancelamento de pedido
                        try
                        {
                            // Handled exactly like CANCELLATION_REQUESTED, with the same method
                            // and status.
                            var id = _orderDataService.CriarEventoSolicitacaoCancelamento(evento.orderId, evento.id);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.CancellationRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.CancellationRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CONSUMER_CANCELLATION_ACCEPTED":
                        //Cancelamento requisitado pelo Consumidor aceito pelo Restaurante

                        try
                        {
                            // Consumer cancellation accepted is stored as a tracking event with
                            // false as the third argument, the same as the denied outcome below.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.ConsumerCancellationAccepted, false);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ConsumerCancellationAccepted, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ConsumerCancellationAccepted, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CONSUMER_CANCELLATION_DENIED":
                        //Cancelamento requisitado pelo Consumidor NEGADO pelo Restaurante

                        try
                        {
                            // The denied outcome mirrors the accepted case, differing only in the
                            // ConsumerCancellationDenied status.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.ConsumerCancellationDenied, false);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ConsumerCancellationDenied, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ConsumerCancellationDenied, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "REQUEST_DRIVER_AVAILABILITY":
                        //Solicitação de entregador

                        try
                        {
                            // The driver-availability request passes true as the third tracking
                            // argument, like REQUEST_DRIVER and REQUEST_DRIVER_SUCCESS.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.RequestDriverAvailability, true);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriverAvailability, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriverAvailability, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "REQUEST_DRIVER":
                        //Solicitação de entregador dispachada

                        try
                        {
                            // Same call shape as REQUEST_DRIVER_AVAILABILITY, recorded as
                            // RequestDriver.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.RequestDriver, true);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriver, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriver, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "REQUEST_DRIVER_SUCCESS":
                        //Entregador aceitou a entrega

                        try
                        {
                            // Driver acceptance is recorded as RequestDriverSuccess, also with
                            // true as the third argument.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.RequestDriverSuccess, true);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriverSuccess, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriverSuccess, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "GOING_TO_ORIGIN":
                        //Entregador esta à caminho do restaurante

                        try
                        {
                            // Called with two arguments, as are most of the remaining tracking
                            // cases, so the third parameter takes whatever default
                            // CriarEventoTracking declares.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.GoingToOrigin);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.GoingToOrigin, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.GoingToOrigin, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "ASSIGN_DRIVER":
                        //Código: ADR

                        try
                        {
                            // ASSIGN_DRIVER passes false explicitly, unlike the two-argument calls
                            // around it.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.AssignDriver, false);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.AssignDriver, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.AssignDriver, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "ARRIVED_AT_ORIGIN":
                        //Código: ARO - Hand Shake

                        try
                        {
                            // ARRIVED_AT_ORIGIN is stored as a plain tracking event. Only
                            // HANDSHAKE_DISPUTE and HANDSHAKE_SETTLEMENT go through
                            // CriarEventosHandShake and touch the cancellation history.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.ArrivedAtOrigin);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ArrivedAtOrigin, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ArrivedAtOrigin, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "COLLECTED":
                        //Código: COL

                        try
                        {
                            // COLLECTED passes true as the third argument, the only
                            // non-driver-request tracking case to do so.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.Collected, true);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Collected, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.Collected, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "ARRIVED_AT_DESTINATION":
                        //Código: ARD (Entregue na casa do consumidor)

                        try
                        {
                            // Arrival at the destination is stored as a two-argument tracking
                            // event under ArrivedAtDestination.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.ArrivedAtDestination);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ArrivedAtDestination, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ArrivedAtDestination, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_RETURNING_TO_ORIGIN":
                        //Código: DRT - Over the Top

                        try
                        {
                            // The three return-to-origin codes that follow are each mapped to
                            // their own status and stored the same way.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryReturningToOrigin);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryReturningToOrigin, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryReturningToOrigin, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_RETURN_CODE_REQUESTED":
                        //Código: RSR - Over the Top

                        try
                        {
                            // The return-code request is tracked like the other return codes,
                            // under DeliveryReturnCodeRequested.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryReturnCodeRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryReturnCodeRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryReturnCodeRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_RETURNED_TO_ORIGIN":
                        //Código: DRD - Over the Top

                        try
                        {
                            // Completion of the return is stored as DeliveryReturnedToOrigin.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryReturnedToOrigin);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryReturnedToOrigin, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryReturnedToOrigin, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "HANDSHAKE_DISPUTE":
                        //Código: DSP - Hand Shake

                        try
                        {
                            // Awaits CriarEventosHandShake, which stores the tracking event and
                            // also appends the dispute to the order's cancellation history. The
                            // tracking id it returns becomes the model id.
                            var id = await CriarEventosHandShake(evento, StatusOrderIntegration.HandshakeRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.HandshakeRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.HandshakeRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "HANDSHAKE_SETTLEMENT":
                        //Código: STL - Hand Shake

                        try
                        {
                            // A settlement goes through the same routine with HandshakeResponse.
                            // That routine attaches the settlement to a stored dispute instead of
                            // appending a new entry.
                            var id = await CriarEventosHandShake(evento, StatusOrderIntegration.HandshakeResponse);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.HandshakeResponse, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.HandshakeResponse, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_ADDRESS_CHANGE_REQUESTED":
                        //Código: ADD - Alteração de endereço de entrega
                        try
                        {
                            // The four address-change codes use a dedicated storage call that
                            // receives the whole event and the status, rather than the order and
                            // event ids alone.
                            var id = _orderDataService.CriarEventoAlteracaoEndereco(evento, StatusOrderIntegration.DeliveryAddressChangeRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_ADDRESS_CHANGE_USER_CONFIRMED":
                        //Código: UCF - Alteração de endereço de entrega

                        try
                        {
                            // User confirmation of the address change, stored through the same
                            // address-change call.
                            var id = _orderDataService.CriarEventoAlteracaoEndereco(evento, StatusOrderIntegration.DeliveryAddressChangeUserConfirmed);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeUserConfirmed, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeUserConfirmed, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_ADDRESS_CHANGE_ACCEPTED":
                        //Código: AEG - Alteração de endereço de entrega

                        try
                        {
                            // Accepted address change, stored through the same call under
                            // DeliveryAddressChangeAccepted.
                            var id = _orderDataService.CriarEventoAlteracaoEndereco(evento, StatusOrderIntegration.DeliveryAddressChangeAccepted);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeAccepted, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeAccepted, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_ADDRESS_CHANGE_DENIED":
                        //Código: DEG - Alteração de endereço de entrega

                        try
                        {
                            // Denied address change, stored under DeliveryAddressChangeDenied.
                            var id = _orderDataService.CriarEventoAlteracaoEndereco(evento, StatusOrderIntegration.DeliveryAddressChangeDenied);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeDenied, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryAddressChangeDenied, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "PREPARATION_STARTED":
                        //Preparação do pedido iniciado

                        try
                        {
                            // Preparation start has its own call taking the order id and event id,
                            // like CONFIRMED and CONCLUDED.
                            var id = _orderDataService.CriarEventoPreparoPedidoIniciado(evento.orderId, evento.id);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PreparationStarted, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PreparationStarted, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_GROUP_ASSIGNED":
                        //Grupo de entrega atribuído ao pedido

                        try
                        {
                            // Delivery-group assignment is kept as a two-argument tracking event.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryGroupAssigned);
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryGroupAssigned, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryGroupAssigned, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_GROUP_DISMISSED":
                        //Grupo de entrega dissolvido (pedido removido do grupo)

                        try
                        {
                            // Removal from a delivery group is tracked the same way as assignment,
                            // under DeliveryGroupDismissed.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryGroupDismissed);
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryGroupDismissed, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryGroupDismissed, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "RECOMMENDED_PREPARATION_START":
                        //Sugestão para se iniciar a prepração

                        try
                        {
                            // The preparation-start recommendation is only tracked; it does not go
                            // through the preparation-started call above.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.RecommendedPreparationStart);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RecommendedPreparationStart, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RecommendedPreparationStart, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "CONSUMER_PREPARATION_TIME_REQUESTED":
                        //Consumidor solicita tempo de preparo

                        try
                        {
                            // The consumer's preparation-time request is tracked under
                            // ConsumerPreparationTimeRequested.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.ConsumerPreparationTimeRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ConsumerPreparationTimeRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ConsumerPreparationTimeRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }


                    case "CHANGE_PREPARATION_TIME":
                        //tempo de preparo alterado

                        try
                        {
                            // A preparation-time change is tracked under ChangePreparationTime.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.ChangePreparationTime);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ChangePreparationTime, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ChangePreparationTime, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "REQUEST_DRIVER_FAILED":
                        //Quando nenhum entregador foi encontrado

                        try
                        {
                            // A failed driver request is tracked with two arguments, unlike the
                            // three driver-request codes that pass true.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.RequestDriverFailed);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriverFailed, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.RequestDriverFailed, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_CANCELLATION_REQUESTED":
                        //Código: CAN

                        try
                        {
                            // Delivery cancellation request and its accepted and rejected outcomes
                            // below each map to their own status through the generic tracking
                            // call.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryCancellationRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryCancellationRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryCancellationRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_CANCELLATION_REQUEST_ACCEPTED":
                        //Código: CAR

                        try
                        {
                            // Accepted delivery cancellation is stored under
                            // DeliveryCancellationRequestAccepted.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryCancellationRequestAccepted);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryCancellationRequestAccepted, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryCancellationRequestAccepted, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_CANCELLATION_REQUEST_REJECTED":
                        //Código: CDR

                        try
                        {
                            // Rejected delivery cancellation is stored under
                            // DeliveryCancellationRequestRejected.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryCancellationRequestRejected);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryCancellationRequestRejected, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryCancellationRequestRejected, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_DROP_CODE_REQUESTED":
                        //Código: RDC - Over the Top

                        try
                        {
                            // The drop-code request is tracked under DeliveryDropCodeRequested.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryDropCodeRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryDropCodeRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryDropCodeRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "RETURN_TO_STORE":
                        //Código: RTS

                        try
                        {
                            // RETURN_TO_STORE is stored as its own ReturnToStore status, separate
                            // from the DELIVERY_RETURN* codes.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.ReturnToStore);
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ReturnToStore, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.ReturnToStore, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_DROP_CODE_VALIDATION_SUCCESS":
                        //Código: CCE - Over the Top

                        try
                        {
                            // Successful drop-code validation is tracked under
                            // DeliveryDropCodeValidationSuccess.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryDropCodeValidationSuccess);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryDropCodeValidationSuccess, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryDropCodeValidationSuccess, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_PICKUP_CODE_REQUESTED":
                        //Código: RCC - Over the Top

                        try
                        {
                            // The pickup-code request is tracked under
                            // DeliveryPickupCodeRequested.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryPickupCodeRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryPickupCodeRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryPickupCodeRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "DELIVERY_PICKUP_CODE_VALIDATION_SUCCESS":
                        //Código: CCP - Over the Top

                        try
                        {
                            // Successful pickup-code validation is tracked under
                            // DeliveryPickupCodeValidationSuccess.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.DeliveryPickupCodeValidationSuccess);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryPickupCodeValidationSuccess, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.DeliveryPickupCodeValidationSuccess, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "ORDER_PATCHED":
                        //Pedido alterado/atualizado

                        try
                        {
                            // The order patch and the patch-request codes below are all stored as
                            // tracking events, each with its own status.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.OrderPatched);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.OrderPatched, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.OrderPatched, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "PATCH_REQUESTED":
                        //Solicitação de alteração

                        try
                        {
                            // A patch request is tracked under PatchRequested.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.PatchRequested);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchRequested, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchRequested, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "PATCH_REQUEST_CANCELLED":
                        //Solicitação de alteração cancelada

                        try
                        {
                            // Cancellation of a patch request is tracked under
                            // PatchRequestCancelled.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.PatchRequestCancelled);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchRequestCancelled, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchRequestCancelled, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "PATCH_COMMITTED":
                        //Alteração do pedido teve sucesso

                        try
                        {
                            // A committed patch is tracked under PatchCommitted.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.PatchCommitted);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchCommitted, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchCommitted, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    case "PATCH_COMMITTED_FAILED":
                        //Alteração do pedido falhou

                        try
                        {
                            // A failed patch commit is tracked under PatchCommittedFailed, and the
                            // event is still acknowledged once stored.
                            var id = _orderDataService.CriarEventoTracking(evento, StatusOrderIntegration.PatchCommittedFailed);

                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchCommittedFailed, id);
                            eventosProcessados.Add(eventoProcessado);
                            notificarAck = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            eventoProcessado = evento.Criar((short)OrderIntegrationOrigem.Ifood, StatusOrderIntegration.PatchCommittedFailed, ex);
                            eventosProcessados.Add(eventoProcessado);
                            break;
                        }

                    // Unlisted codes add nothing to the result but are acknowledged, so they are
                    // cleared with iFood without any local record.
                    default:
                        //Eventos não implementados para consumo

                        notificarAck = true;
                        break;
                }

                // The acknowledgement goes out per event, right after that event is handled. An
                // exception from TokenIfood or AcknowledgeEvents is not caught here, so it leaves
                // the method and the remaining events are not handled in this call.
                if (notificarAck)
                {
                    // TokenIfood(false) is awaited again for every acknowledged event, and the
                    // list sent holds only the current event.
                    var sendResult = await _orderIfoodService.AcknowledgeEvents(await TokenIfood(false), new List<NewEventsResponse> { evento });

                    // A null result and a Success other than true both count as failure. The
                    // failure is only logged: the event's model stays in the list, and the loop
                    // moves on to the next event.
                    if (sendResult?.Success != true)
                    {
                        // The message carries the code, event id and order id, plus the HTTP
                        // status and body. When sendResult is null, those last two render as
                        // empty.
                        _logger?.WriteError($"Falha ao reconhecer o evento {evento.fullCode} (eventId {evento.id}, pedido {evento.orderId}) no iFood: {(string.Format("HTTP {0}. {1}", sendResult?.StatusCode, sendResult?.Content))}");
                    }
                }
            }
            // Returned after every event has been handled. Acknowledgement failures do not show up
            // in this list.
            return eventosProcessados;
        }
            /// <summary>
        /// Grava o evento de negociação no pedido e acrescenta a disputa (ou o acordo) ao
        /// detalhamento em ORDERINTEGRATIONCANCELLATION.DETAILS.
        /// </summary>
        private Task<int> CriarEventosHandShake(NewEventsResponse evento, StatusOrderIntegration status)
        {
            // Stores the tracking event first. The third argument is true only for a dispute and
            // false for a settlement. This id is the return value on every path, including when no
            // local order is found.
            var id = _orderDataService.CriarEventoTracking(evento, status, status == StatusOrderIntegration.HandshakeRequested);

            // The order is looked up by the iFood order id alone. Without a local order, the
            // cancellation history is left untouched and only the tracking id is returned.
            var orderIntegration = _orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == evento.orderId);
            if (orderIntegration == null)
                return Task.FromResult(id);

            // The metadata is serialized once. The string is then deserialized into the typed
            // dispute or settlement, and for a dispute it is also kept verbatim as the original
            // JSON.
            var metadata = evento.metadata?.SerializeToString();
            // The first cancellation row of the order is used. Its DETAILS column holds the JSON
            // list of HandshakeEventModel entries for the negotiation.
            var cancelamento = _orderIntegrationCancellationRepositorio.SelectFirstOrDeFault(x => x.ORDERINTEGRATIONID == orderIntegration.ID);
            // A missing row, empty DETAILS, or a deserialization that yields null all start an
            // empty list. Otherwise the new data is added to the stored history.
            var eventos = (string.IsNullOrEmpty(cancelamento?.DETAILS) ? null : cancelamento.DETAILS.DeserializeToObject<List<HandshakeEventModel>>()) ?? new List<HandshakeEventModel>();

            if (status == StatusOrderIntegration.HandshakeRequested)
            {
                // A dispute always appends a new entry, even when an entry with the same dispute
                // id is already stored. Both the typed model and the raw JSON are kept on that
                // entry.
                eventos.Add(new HandshakeEventModel
                {
                    OrderId = evento.orderId,
                    HandshakeDisputeModel = metadata?.DeserializeToObject<HandshakeDispute>(true)?.ToModel(),
                    HandshakeDisputeModelOriginalJson = metadata
                });
            }
            else
            {
                // A null metadata yields a null settlement, and the rest of this branch then runs
                // with that null value.
                var settlement = metadata?.DeserializeToObject<HandshakeSettlement>(true)?.ToModel();
                // Picks the latest entry whose dispute id matches the settlement's, and falls back
                // to the latest entry of any kind. Example: with history [d1, d2], a settlement
                // for d1 goes to d1 and a settlement for d9 goes to d2. With a null settlement,
                // the match is on entries whose dispute model or id is null.
                var disputa = eventos.LastOrDefault(e => e.HandshakeDisputeModel?.DisputeId == settlement?.DisputeId) ?? eventos.LastOrDefault();
                if (disputa == null)
                {
                    // With an empty history, a placeholder entry holding only the order id is
                    // created and appended, so the settlement is still kept.
                    disputa = new HandshakeEventModel { OrderId = evento.orderId };
                    eventos.Add(disputa);
                }
                // The settlement joins that entry's settlement list, so several settlements can
                // accumulate under one dispute.
                disputa.HandshakeSettlementModel.Add(settlement);
            }

            if (cancelamento == null)
            {
                // The order's first negotiation event creates the cancellation row, with Customer
                // as requester, HandshakeRequested as last status, the serialized history and the
                // local insertion time.
                _orderIntegrationCancellationRepositorio.Insert(new OrderIntegrationCancellation
                {
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    REQUESTEDBY = OrderIntegrationActors.Customer,
                    LASTSTATUS = CancellationOrderIntegrationStatus.HandshakeRequested,
                    DETAILS = eventos.SerializeToString(),
                    INSERTEDAT = DateTime.Now
                });
            }
            else
            {
                // For an existing row, a dispute sets HandshakeRequested and a settlement sets
                // CancellationAlternativeReplied. The whole history is serialized again and
                // replaces DETAILS.
                cancelamento.LASTSTATUS = status == StatusOrderIntegration.HandshakeRequested ? CancellationOrderIntegrationStatus.HandshakeRequested : CancellationOrderIntegrationStatus.CancellationAlternativeReplied;
                cancelamento.DETAILS = eventos.SerializeToString();
                cancelamento.UPDATEDAT = DateTime.Now;
                _orderIntegrationCancellationRepositorio.Update(cancelamento);
            }

            // Returns an already completed task because nothing in this routine awaits. The
            // caller's await therefore finishes synchronously.
            return Task.FromResult(id);
        }
    }
}
