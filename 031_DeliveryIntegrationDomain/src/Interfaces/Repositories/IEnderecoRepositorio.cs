/*
 * ENDERECO repository that adds SelectPorCodigo, an int-code lookup alongside the base Select.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IEnderecoRepositorio : IBaseRepositorio<ENDERECO>
    {
        ENDERECO SelectPorCodigo(int codigo);
    }
}
