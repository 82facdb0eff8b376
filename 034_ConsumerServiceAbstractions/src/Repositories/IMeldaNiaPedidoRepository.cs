/*
 * Long-keyed MELDANIAPEDIDO contract queried by an int order code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IMeldaNiaPedidoRepository : ICrudRepository<MELDANIAPEDIDO, long>
    {
        /// <summary>
        /// Returns long keys, matching the repository's key type, even though the input is an int
        /// order code.
        /// </summary>
        IEnumerable<long> ListarCodigoPorPedido(int codPedido);
        MELDANIAPEDIDO SelecionarPedido(int codPedido);
    }
}
