/*
 * One flag for whether edit validation checks the closing state; the bool constructor sets it, and
 * the parameterless one leaves it false.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class ValidarEdicaoPedidoParam
    {
        public bool ValidarPedidoEmFechamento { get; set; }

        public ValidarEdicaoPedidoParam()
        {
            
        }

        public ValidarEdicaoPedidoParam(bool validarFechamentoPedido)
        {
            this.ValidarPedidoEmFechamento = validarFechamentoPedido;
        }
    }
}
