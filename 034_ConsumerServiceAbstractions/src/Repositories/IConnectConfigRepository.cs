/*
 * Entity repository for CONNECTCONFIG with an int-returning update and a string id selector.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IConnectConfigRepository : IEntityRepository<CONNECTCONFIG>
    {
        int Atualizar(CONNECTCONFIG entity);
        string SelecionarId();
    }
}
