/*
 * Holds only a CodigoPedido value, set by the integer constructor or later through the property;
 * the parameterless constructor leaves it zero.
 */
using Consumer.ServiceAbstractions.Services.Pedidos;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.FilaMensagem
{
    public class PedidoMudanca
    {
        public int CodigoPedido { get; set; }


        public PedidoMudanca()
        {
            
        }

        public PedidoMudanca(int codigo)
        {
            this.CodigoPedido = codigo;
        }
    }
}
