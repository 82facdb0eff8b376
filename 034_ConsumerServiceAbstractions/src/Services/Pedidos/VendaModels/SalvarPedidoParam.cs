/*
 * Wraps a PedidoDto for saving; edit validation and value updates both start turned on.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class SalvarPedidoParam
	{
		public PedidoDto Pedido { get; set; }
		public bool ValidarEdicao { get; set; } = true;
		public bool AtualizarValores { get; set; } = true;
	}
}
