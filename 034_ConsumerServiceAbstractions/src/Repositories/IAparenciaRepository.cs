/*
 * Extends the generic entity repository for APARENCIA with one member that returns raw bytes.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IAparenciaRepository : IEntityRepository<APARENCIA>
    {
        byte[] RetornaLogo();
    }
}
