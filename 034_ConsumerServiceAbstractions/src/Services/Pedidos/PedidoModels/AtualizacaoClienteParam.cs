/*
 * Carries an optional client code and a message flag that starts as true.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class AtualizacaoClienteParam
	{
		public int? CodigoCliente { get; set; }
		public bool InserirMensagem { get; set; } = true;
	}
}
