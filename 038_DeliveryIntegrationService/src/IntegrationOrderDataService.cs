/*
 * Reads delivery-provider integration orders through four repositories and changes their status,
 * fault-item review state and local-order links. The constructor takes the repositories from one
 * factory, and every method shares them. The pending-list path reads Pending orders for a
 * provider. It keeps orders that have a payload or that refuse automatic handling. It writes
 * UnableToGetEventResponse to the other orders and drops them from the result. Other methods
 * resolve an order and record a matching event, mark fault items reviewed, confirm an order
 * against a local order by creating or reviving its link, or reset it to Pending and delete that
 * link. Every outer catch logs through the optional logger and rethrows.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeliveryIntegration.Service
{
    public class IntegrationOrderDataService : IIntegrationOrderDataService
    {
        /// <summary>
        /// May be null. Every call uses the null-conditional operator, so a missing logger only
        /// suppresses logging.
        /// </summary>
        private readonly ILogger _logger;

        private readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        private readonly IOrderIntegrationEventsRepositorio _orderIntegrationEventsRepositorio;
        private readonly IOrderIntegrationFaultItemRepositorio _orderIntegrationFaultItemRepositorio;
        private readonly IOrderIntegrationLocalLinkRepositorio _orderIntegrationLocalLinkRepositorio
            ;

        /// <summary>
        /// The factory is called once per repository here, so a single service instance reuses the
        /// same four repositories for every method call.
        /// </summary>
        public IntegrationOrderDataService(ILogger logger, IDHRepositoryFactory repFactory)
        {

            _logger = logger;
            _orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
            _orderIntegrationEventsRepositorio = repFactory.CreateOrderIntegrationEventsRepositorio();
            _orderIntegrationFaultItemRepositorio = repFactory.CreateOrderIntegrationFaultItemRepositorio();
            _orderIntegrationLocalLinkRepositorio = repFactory.CreateOrderIntegrationLocalLinkRepositorio();
        }

        public List<OrderIntegration> ListaOrderIntegration(short providerId, StatusOrderIntegration status)
        {
            // Returns whatever the repository yields for this provider and status pair.
            // ListarPedidosPendentes turns a null result into an empty list.
            return _orderIntegrationRepositorio.SearchAllWithIncludes(x => x.PROVIDERORIGIN == providerId && x.STATUSORDER == status);
        }

        public List<OrderIntegration> ListarPedidosPendentes(short providerId)
        {
            try
            {
                var pendentes = ListaOrderIntegration(providerId, StatusOrderIntegration.Pending);

                // A null or empty result skips the loop. Null becomes a new empty list, so this
                // method never returns null.
                if (pendentes == null || pendentes.Count == 0)
                {
                    return pendentes ?? new List<OrderIntegration>();
                }

                // pending orders without payload that accept automatic handling are removed from the queue
                var pedidosAtendiveis = new List<OrderIntegration>();
                foreach (var pedido in pendentes)
                {
                    // Example: three pending orders, one with a payload, one without a payload
                    // that refuses automatic handling, and one without a payload that allows it.
                    // The first two are returned unchanged; the third has its status rewritten and
                    // is left out.
                    if (pedido.PossuiPayload())
                    {
                        pedidosAtendiveis.Add(pedido);
                        continue;
                    }

                    if (!pedido.PodeReceberBaixaAutomatica())
                    {
                        // nao tocamos em pedidos que nao podem receber baixa automatica
                        pedidosAtendiveis.Add(pedido);
                        continue;
                    }

                    try
                    {
                        // The error is written before the update, so the removal attempt is
                        // recorded even if the update then fails.
                        _logger?.WriteError(
                            $"Pedido integrado {pedido.ID} (originalId {pedido.ORIGINALID}, provider {providerId}) está sem PROCESSEDJSON e não pode ser atendido. Marcando como UnableToGetEventResponse para remover da fila.",
                            memberName: nameof(ListarPedidosPendentes));

                        // The order is reloaded by ID instead of updating the listed instance. If
                        // no row is found, the continue skips the add, so the order disappears
                        // from the result without any status change.
                        var paraAtualizar = _orderIntegrationRepositorio
                            .SelectFirstOrDeFault(x => x.ID == pedido.ID);

                        if (paraAtualizar == null) continue;

                        // Once the status is no longer Pending, later pending queries for this
                        // provider stop returning the order.
                        paraAtualizar.STATUSORDER = StatusOrderIntegration.UnableToGetEventResponse;
                        paraAtualizar.UPDATEDAT = DateTime.Now;
                        _orderIntegrationRepositorio.Update(paraAtualizar);
                    }
                    catch(Exception ex)
                    {
                        // The exception is swallowed per order so one failing row does not abort
                        // the loop. Only errors outside the loop reach the outer catch.
                        _logger?.WriteException(ex, memberName: nameof(ListarPedidosPendentes));
                        // se o update falhar, mantemos o pedido na lista para nao perder visibilidade
                        pedidosAtendiveis.Add(pedido);
                    }
                }

                return pedidosAtendiveis;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex, memberName: nameof(ListarPedidosPendentes));
                throw;
            }
        }

        public OrderIntegration SelectWithIncludes(int id)
        {
            return _orderIntegrationRepositorio.SelectWithIncludes(id);
        }

        public OrderIntegration SelectPorPedido(int idPedido)
        {
            return _orderIntegrationRepositorio.SelectPorPedido(idPedido);
        }

        public OrderIntegration SelectPorPedidoWithProvider(int idPedido)
        {
            return _orderIntegrationRepositorio.SelectPorPedidoWithProvider(idPedido);
        }

        public OrderIntegration SelectPorPedidoWithEvents(int idPedido)
        {
            return _orderIntegrationRepositorio.SelectPorPedidoWithEvents(idPedido);
        }

        public OrderIntegration SelectPorPedidoWithFaultItems(int idPedido)
        {
            return _orderIntegrationRepositorio.SelectPorPedidoWithFaultItems(idPedido);
        }

        public OrderIntegration SelectPorPedidoWithIncludes(int idPedido)
        {
            return _orderIntegrationRepositorio.SelectPorPedidoWithIncludes(idPedido);
        }

        public OrderIntegration SelectWithIncludesPorOriginalId(short providerId, string originalId)
        {
            return _orderIntegrationRepositorio.SelectWithIncludesPorOriginalId(providerId, originalId);
        }

        public StatusOrderIntegration ObterUltimoPedidoStatus(int orderIntegrationId)
        {
            try
            {
                // The status comes from the last event recorded for the order, not from the order
                // row. The two can differ, e.g. after ListarPedidosPendentes changes the row
                // without inserting an event.
                return _orderIntegrationEventsRepositorio.LastOrDefault(orderIntegrationId).STATUSORDER;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex, memberName: nameof(ObterUltimoPedidoStatus));
                throw;
            }
        }

        public bool ResolverPedido(int orderIntegrationId)
        {
            try
            {
                // The order update and the event insert are separate calls. If the insert throws,
                // the order stays Resolved with no matching event, and the exception propagates.
                OrderIntegration pedido = _orderIntegrationRepositorio.Select(orderIntegrationId);

                pedido.UPDATEDAT = DateTime.Now;
                pedido.STATUSORDER = StatusOrderIntegration.Resolved;
                _orderIntegrationRepositorio.Update(pedido);

                // The event carries no provider event id and empty details; its status mirrors the
                // one just written to the order.
                _orderIntegrationEventsRepositorio.Insert(new OrderIntegrationEvents
                {
                    ORDERINTEGRATIONID = pedido.ID,
                    ORDEREVENTID = null,
                    STATUSORDER = StatusOrderIntegration.Resolved,
                    DETAILS = "",
                    INSERTEDAT = DateTime.Now
                });

                // Success is reported as true; any failure surfaces only as an exception.
                return true;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex, memberName: nameof(ResolverPedido));
                throw;
            }
        }

        public bool RevisarFaultItem(int idPedido, int orderIntegrationFaultItemId)
        {
            try
            {
                var fault = _orderIntegrationFaultItemRepositorio.Select(orderIntegrationFaultItemId);

                // A missing fault item returns false before any write, leaving the order
                // untouched.
                if (fault == null)
                    return false;

                fault.REVIEWED = true;
                fault.UPDATEDAT = DateTime.Now;
                _orderIntegrationFaultItemRepositorio.Update(fault);

                // The order is looked up by idPedido on its own; nothing here checks that the
                // fault item belongs to that order.
                var pedido = _orderIntegrationRepositorio.SelectPorPedido(idPedido);

                // When no fault item of the order remains unreviewed, its item status becomes
                // CompletedByUser. Example: two items, one reviewed earlier and one reviewed by
                // this call, gives a count of zero. This method never moves the item status back.
                if (pedido.FAULTITEMS.Where(x => !x.REVIEWED).Count() == 0)
                {
                    pedido.STATUSITEMS = StatusItemsOrderIntegration.CompletedByUser;
                    _orderIntegrationRepositorio.Update(pedido);
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex, memberName: nameof(RevisarFaultItem));
                throw;
            }
        }

        public bool ConfirmarPedidoSemNotificarProvider(int orderIntegrationId, int localOrderId, int localUserId, string machine)
        {
            try
            {
                // Loading with includes lets LOCALLINK be used below when it is already present.
                var pedido = _orderIntegrationRepositorio.SelectWithIncludes(orderIntegrationId);

                if (pedido == null)
                {
                    _logger?.WriteError($"ConfirmarPedidoSemNotificarProvider: pedido integrado {orderIntegrationId} não localizado.", memberName: nameof(ConfirmarPedidoSemNotificarProvider));
                    return false;
                }

                // The order is marked integrated and confirmed only in local storage; no provider
                // call happens in this method.
                pedido.ISINTEGRATED = true;
                pedido.STATUSORDER = StatusOrderIntegration.Confirmed;
                pedido.UPDATEDAT = DateTime.Now;

                _orderIntegrationRepositorio.Update(pedido);

                // When the navigation property is null, the link is queried directly by order ID,
                // so an existing link row is updated rather than a second one inserted.
                var link = pedido.LOCALLINK ?? _orderIntegrationLocalLinkRepositorio
                    .SelectFirstOrDeFault(x => x.ORDERINTEGRATIONID == orderIntegrationId);

                if (link == null)
                {
                    _orderIntegrationLocalLinkRepositorio.Insert(new OrderIntegrationLocalLink
                    {
                        ORDERINTEGRATIONID = pedido.ID,
                        LOCALORDERID = localOrderId,
                        LOCALUSERID = localUserId,
                        MACHINEHARDWAREID = machine,
                        INSERTEDAT = DateTime.Now,
                    });
                }
                else
                {
                    link.LOCALORDERID = localOrderId;
                    link.LOCALUSERID = localUserId;
                    link.MACHINEHARDWAREID = machine;
                    link.UPDATEDAT = DateTime.Now;
                    // Clearing DELETEDAT makes a link that had a deletion time count as active
                    // again, and it now points at the new local order, user and machine.
                    link.DELETEDAT = null;
                    _orderIntegrationLocalLinkRepositorio.Update(link);
                }

                _logger?.WriteInfo($"Pedido integrado {orderIntegrationId} concluído no Consumer sem notificar o provider. Pedido local {localOrderId}.", memberName: nameof(ConfirmarPedidoSemNotificarProvider));
                return true;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex, memberName: nameof(ConfirmarPedidoSemNotificarProvider));
                throw;
            }
        }

        public bool DesfazerAtendimentoPedido(int localOrderId, int orderIntegrationId)
        {
            try
            {
                var pedido = _orderIntegrationRepositorio.SelectWithIncludes(orderIntegrationId);
                _orderIntegrationRepositorio.Refresh(pedido);
                if (pedido != null)
                {
                    // The undo applies only when there is no link or the link points to the given
                    // local order. A link to a different local order leaves everything unchanged,
                    // yet the method still returns true.
                    if(pedido.LOCALLINK == null || pedido.LOCALLINK?.LOCALORDERID == localOrderId)
                    {
                        pedido.UPDATEDAT = DateTime.Now;
                        // Resetting to Pending with ISINTEGRATED false puts the order back into
                        // the pending list for its provider.
                        pedido.STATUSORDER = StatusOrderIntegration.Pending;
                        pedido.ISINTEGRATED = false;
                        _orderIntegrationRepositorio.Update(pedido);
                        if (pedido.LOCALLINK != null)
                        {
                            // The link is deleted by its order integration ID and local order ID
                            // pair, after the order row has already been updated.
                            _orderIntegrationLocalLinkRepositorio.Delete(pedido.LOCALLINK.ORDERINTEGRATIONID, pedido.LOCALLINK.LOCALORDERID);
                        }
                    }
                }

                // True is also returned when the order is not found or the link belongs to another
                // local order, so callers cannot tell whether anything changed.
                return true;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex, memberName: nameof(DesfazerAtendimentoPedido));
                throw;
            }
        }
    }
}
