/*
 * Long-keyed NFE contract that lists rows for one int order code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface INfeRepository : ICrudRepository<NFE, long>
    {
        IEnumerable<NFE> ListarPedido(int codPedido);
    }
}
