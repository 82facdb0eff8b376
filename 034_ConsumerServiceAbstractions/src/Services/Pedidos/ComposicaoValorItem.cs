namespace Consumer.ServiceAbstractions.Services.Pedidos
{
	/// <summary>
	/// Detalhamento do item do pedido no momento da compra
	/// </summary>
	public class ComposicaoValorItem
	{
		/// <summary>
		/// Quantidade do item
		/// </summary>
		public decimal Quantidade { get; set; }

		/// <summary>
		/// Valor unitário
		/// </summary>
		public decimal? ValorUnitario { get; set; }
	}
}
