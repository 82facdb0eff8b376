/*
 * Repository contract for CONTATOS, adding nothing beyond IBaseRepositorio's members.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IContatoRepositorio : IBaseRepositorio<CONTATOS>
    {
    }
}
