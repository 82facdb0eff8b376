/*
 * Int-keyed CAMPANHAEXTRATO contract with lookups by row code, by campaign-contact code and by
 * order code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface ICampanhaExtratoRepository : ICrudRepository<CAMPANHAEXTRATO, int>
    {
        CAMPANHAEXTRATO Selecionar(int codigo);
        CAMPANHAEXTRATO SelecionarUltimoExtrato(int codCampanhaContato);
        IEnumerable<CAMPANHAEXTRATO> ListarPedido(int codPedido);
        /// <summary>
        /// Yields int codes rather than entities, and is keyed by an order-item code rather than an
        /// order code.
        /// </summary>
        IEnumerable<int> ListarCodigoPorItemPedido(int codPedidoItem);
    }
}
