/*
 * Plain data holder with three string fields: IdentificadorApp, Status and
 * IdentificadorEntregador.
 */
using Consumer.ServiceAbstractions.Services.Pedidos;

namespace Consumer.Services.FilaMensagem
{
    public class PedidoEntregador 
    {
        public string IdentificadorApp { get; set; }
        public string Status { get; set; }
        public string IdentificadorEntregador { get; set; }
    }
}
