/*
 * CLIENTEINTEGRACAO repository that adds a single lookup by int contact code.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IClienteIntegracaoRepositorio : IBaseRepositorio<CLIENTEINTEGRACAO>
    {
        CLIENTEINTEGRACAO SearchByCodigoContato(int codContato);
    }
}
