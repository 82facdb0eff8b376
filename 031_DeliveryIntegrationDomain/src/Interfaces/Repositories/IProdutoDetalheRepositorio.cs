/*
 * Repository contract for PRODUTODETALHE; all its members come from IBaseRepositorio.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IProdutoDetalheRepositorio : IBaseRepositorio<PRODUTODETALHE>
    {
    }
}
