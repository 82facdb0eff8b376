/*
 * Adds one query to the int-keyed CAMPANHACONTATO CRUD contract, yielding a sequence for one int
 * contact code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface ICampanhaContatoRepository : ICrudRepository<CAMPANHACONTATO, int>
    {
        IEnumerable<CAMPANHACONTATO> ListarAtivas(int codContato);
    }
}
