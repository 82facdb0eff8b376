/*
 * Repository contract for DeliveryHubProvider; all its members come from IBaseRepositorio.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IDeliveryHubProviderRepositorio : IBaseRepositorio<DeliveryHubProvider>
    {
    }
}
