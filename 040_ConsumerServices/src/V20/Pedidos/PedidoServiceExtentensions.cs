/*
 * Gives an order's total as its item total, reading a missing VALORTOTALITENS as zero.
 */
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Pedidos
{
    public static class PedidoServiceExtentensions
    {
        public static decimal SomarValoresPedido(this PEDIDOS self)
        {
            return self.VALORTOTALITENS.GetValueOrDefault();
        }
    }
}
