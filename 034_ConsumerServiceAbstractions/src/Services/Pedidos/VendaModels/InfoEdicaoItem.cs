/*
 * Order code with an optional payment code, used for item edits.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class InfoEdicaoItem
	{
		public int CodigoPedido { get; set; }
		public int? CodigoPagamento { get; set; }
	}
}
