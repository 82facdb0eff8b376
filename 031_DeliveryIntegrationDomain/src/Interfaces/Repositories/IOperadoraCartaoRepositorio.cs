/*
 * Repository contract for OPERADORACARTAO; all its members come from IBaseRepositorio.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IOperadoraCartaoRepositorio : IBaseRepositorio<OPERADORACARTAO>
    {
    }
}
