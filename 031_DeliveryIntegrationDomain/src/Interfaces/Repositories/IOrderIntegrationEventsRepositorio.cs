/*
 * Events repository that adds LastOrDefault, which takes an order integration id and returns a
 * single event.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IOrderIntegrationEventsRepositorio : IBaseRepositorio<OrderIntegrationEvents>
    {
        OrderIntegrationEvents LastOrDefault(int orderIntegrationId);
    }
}
