/*
 * Repository contract for PRODUTOTAMANHO; all its members come from IBaseRepositorio.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IProdutoTamanhoRepositorio : IBaseRepositorio<PRODUTOTAMANHO>
    {
    }
}
