/*
 * Links an order code to an optional client code.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class PedidoCrmModel
    {
        public int CodigoPedido { get; set; }
        public int? CodigoCliente { get; set; }
    }
}
