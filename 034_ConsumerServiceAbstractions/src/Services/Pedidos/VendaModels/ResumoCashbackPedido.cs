/*
 * Cashback amount used on the order and the current balance.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class ResumoCashbackPedido
	{
		public decimal UsadoNoPedido { get; set; }

		public decimal SaldoAtual { get; set; }
	}
}
