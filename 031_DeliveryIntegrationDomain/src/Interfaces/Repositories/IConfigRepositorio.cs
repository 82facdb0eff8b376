/*
 * CONFIG repository whose Get takes no key and returns one row.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IConfigRepositorio : IBaseRepositorio<CONFIG>
    {
        CONFIG Get();
    }
}
