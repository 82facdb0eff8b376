/*
 * Entity repository for KEYDATA with an int-returning insert and a parameterless Limpar.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IKeyDataRepository : IEntityRepository<KEYDATA>
    {
        int Inserir(KEYDATA entity);
        void Limpar();
    }
}
