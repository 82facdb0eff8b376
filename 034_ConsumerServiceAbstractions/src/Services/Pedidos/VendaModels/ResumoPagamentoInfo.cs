using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	/// <summary>
	/// The remaining amount is stored, not derived, so whoever fills it keeps it consistent with
	/// ValorTotal − ValorPago.
	/// </summary>
	[Serializable]
	public class ResumoPagamentoInfo
	{
		/// <summary>
		/// Valor total do pedido, que será cobrado do cliente
		/// </summary>
		public decimal ValorTotal { get; set; }

		/// <summary>
		/// Valor total do pedido que já foi pago
		/// </summary>
		public decimal ValorPago { get; set; }

		/// <summary>
		/// Valor total que ainda falta a pagar ou que está em aberto
		/// </summary>
		public decimal ValorRestantePagar { get; set; }

		/// <summary>
		/// Quantidade de pessoas associadas ao pedido, usada quando será feito um pagamento particionado
		/// </summary>
		public int QuantidadePessoas { get; set; }
	}
}
