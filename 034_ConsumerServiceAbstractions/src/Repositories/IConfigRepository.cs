/*
 * Entity repository for CONFIG with an update method that returns an int.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IConfigRepository : IEntityRepository<CONFIG>
    {
        int Atualizar(CONFIG entity);
    }
}
