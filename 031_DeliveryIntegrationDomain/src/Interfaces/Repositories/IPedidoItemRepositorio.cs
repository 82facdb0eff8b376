/*
 * ITENSPEDIDO repository for walking an order's item tree. It returns root items by local order
 * id, and children or complements by an item's code, so callers can descend level by level.
 */
using System.Collections.Generic;
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IPedidoItemRepositorio : IBaseRepositorio<ITENSPEDIDO>
    {
        IEnumerable<ITENSPEDIDO> SelecionarComplementos(int cODIGO);
        IEnumerable<ITENSPEDIDO> SelecionarFilhos(int cODIGO);
        IEnumerable<ITENSPEDIDO> SelecionarRaizPorPedido(int localOrderId);
    }
}
