/*
 * Int-keyed ITEMPEDIDOFICHA contract queried by an order-item code, optionally narrowed to one
 * product-detail code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IItemPedidoFichaRepository : ICrudRepository<ITEMPEDIDOFICHA, int>
    {
        /// <summary>
        /// Returns a single row for the pair of codes, whereas ListarItem returns every row for the
        /// item code alone.
        /// </summary>
        ITEMPEDIDOFICHA SelecionarItemProduto(int codItemPedido, int codProdutoDetalhe);
        IEnumerable<ITEMPEDIDOFICHA> ListarItem(int codItemPedido);
    }
}
