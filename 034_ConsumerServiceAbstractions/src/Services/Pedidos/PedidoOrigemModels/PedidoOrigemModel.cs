/*
 * Code and description pair for an order origin, with Codigo marked as the key.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoOrigemModels
{
	public class PedidoOrigemModel
	{
		[Key]
		public int Codigo { get; set; }
		public string Descricao { get; set; }
	}
}
