/*
 * OrderIntegration repository whose lookups differ by key and by the related data they load. The
 * keys are row id, provider plus original id, or local order id; the related data is the provider,
 * events, fault items, or all includes. Only SearchAllWithIncludes returns a List, so its matches
 * are materialized rather than left as a deferred IQueryable.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IOrderIntegrationRepositorio : IBaseRepositorio<OrderIntegration>
    {
        List<OrderIntegration> SearchAllWithIncludes(Expression<Func<OrderIntegration, bool>> predicado);
        OrderIntegration SelectWithIncludes(int id);
        OrderIntegration SelectPorOriginalId(Int16 codProvider, string originalId);
        OrderIntegration SelectPorPedido(int idPedido);
        OrderIntegration SelectPorPedidoWithProvider(int idPedido);
        OrderIntegration SelectPorPedidoWithEvents(int idPedido);
        OrderIntegration SelectPorPedidoWithFaultItems(int idPedido);
        OrderIntegration SelectPorPedidoWithIncludes(int idPedido);
        OrderIntegration SelectWithIncludesPorOriginalId(Int16 providerId, string originalId);
    }
}
