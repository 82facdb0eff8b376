/*
 * Int-keyed PEDIDOGRUPOENTREGA contract that maps between order codes and delivery-group codes in
 * both directions.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPedidoGrupoEntregaRepository : ICrudRepository<PEDIDOGRUPOENTREGA, int>
    {
        /// <summary>
        /// The nullable int return type leaves room for an order with no group code.
        /// </summary>
        int? SelecionarCodigoGrupoEntrega(int codPedido);
        IEnumerable<int> ListarCodigoPedido(int codGrupoEntrega);
    }
}
