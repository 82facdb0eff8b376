/*
 * Repository contract for PEDIDOSENHA on IEntityRepository, with no key type.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPedidoSenhaRepository : IEntityRepository<PEDIDOSENHA>
    {
    }
}
