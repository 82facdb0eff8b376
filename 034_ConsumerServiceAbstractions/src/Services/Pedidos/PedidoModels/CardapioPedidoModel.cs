/*
 * Flat record that ties an order code to its MesaComanda, client name and Senha text.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class CardapioPedidoModel
	{
        public int CodigoPedido { get; set; }
        public string MesaComanda { get; set; }
        public string NomeCliente { get; set; }
        public string Senha { get; set; }
	}
}
