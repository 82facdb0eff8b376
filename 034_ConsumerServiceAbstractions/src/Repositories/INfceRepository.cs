/*
 * Long-keyed NFCE contract that lists rows for one int order code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface INfceRepository : ICrudRepository<NFCE, long>
    {
        IEnumerable<NFCE> ListarPedido(int codPedido);
    }
}
