/*
 * Int-keyed POS contract with a parameterless listing of rows.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPosRepository : ICrudRepository<POS, int>
    {
        IEnumerable<POS> ListarVinculados();
    }
}
