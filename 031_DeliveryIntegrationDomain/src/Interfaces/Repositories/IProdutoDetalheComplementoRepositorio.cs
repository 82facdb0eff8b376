/*
 * Repository contract for PRODUTODETALHECOMPLEMENTO, adding nothing beyond IBaseRepositorio's
 * members.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IProdutoDetalheComplementoRepositorio : IBaseRepositorio<PRODUTODETALHECOMPLEMENTO>
    {
    }
}
