/*
 * CRUD repository contract for TAXAENTREGA records, keyed by an int.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface ITaxaEntregaRepository : ICrudRepository<TAXAENTREGA, int>
    {
    }
}
