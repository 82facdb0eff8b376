/*
 * DELIVERY repository that adds a single-row lookup by local order id.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IDeliveryRepositorio : IBaseRepositorio<DELIVERY>
    {
        DELIVERY SelectPorPedido(int idPedido);
    }
}
