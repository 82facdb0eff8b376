/*
 * OrderShipping repository with two single-row lookups: by local order id or by order integration
 * id.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IOrderShippingRepositorio : IBaseRepositorio<OrderShipping>
    {
        OrderShipping SelectPorPedido(int idPedido);
        OrderShipping SelectPorOrderIntegration(int orderIntegrationId);
    }
}
