/*
 * Reads the OrderShipping record of one order, looked up by its id.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    public interface IShippingOrderDataService
    {
        OrderShipping SelectPorPedido(int idPedido);
    }
}
