/*
 * Repository contract for OrderIntegrationFaultItem; all its members come from IBaseRepositorio.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IOrderIntegrationFaultItemRepositorio : IBaseRepositorio<OrderIntegrationFaultItem>
    {
    }
}
