/*
 * Repository contract for PEDIDOS; all its members come from IBaseRepositorio.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IPedidosRepositorio : IBaseRepositorio<PEDIDOS>
    {
    }
}
