namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	/// <summary>
	/// The new quantity is a decimal, so fractional quantities can be carried.
	/// </summary>
	public class VendaAlteracaoQuantidadeItemParam : VendaItemBaseAlteracaoParam
	{
		public decimal NovaQuantidade { get; set; }
		public int? CodigoColaborador { get; set; }

		/// <summary>
		/// Implementada exclusivamente para tratar a permissão de alterar itens de um pedido fechado.
		/// Não existe e nunca poderá existir qualquer forma de setar essa propriedade através dos webservices em vista de abrir uma brecha de segurança.
		/// </summary>
		public CALVONO.Common.PedidoOrigens Origem { get; set; }

	}
}
