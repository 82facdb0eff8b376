namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class VendaEdicaoItemParam : VendaItemBaseAlteracaoParam
	{
		/// <summary>
		/// When true the edit is asked to produce a duplicate of the item.
		/// </summary>
		public bool Duplicar { get; set; }
		public int? CodigoColaborador { get; set; }
		/// <summary>
		/// Implementada exclusivamente para tratar a permissão de alterar itens de um pedido fechado.
		/// Não existe e nunca poderá existir qualquer forma de setar essa propriedade através dos webservices em vista de abrir uma brecha de segurança.
		/// </summary>
		public CALVONO.Common.PedidoOrigens Origem { get; set; }
	}
}
