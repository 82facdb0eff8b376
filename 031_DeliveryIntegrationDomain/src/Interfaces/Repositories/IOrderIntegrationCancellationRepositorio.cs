/*
 * Repository contract for OrderIntegrationCancellation, adding nothing beyond IBaseRepositorio's
 * members.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IOrderIntegrationCancellationRepositorio : IBaseRepositorio<OrderIntegrationCancellation>
    {
    }
}
