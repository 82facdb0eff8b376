/*
 * Item removal request with a reason and a DevolucaoEstoque list; it implements IRemocaoParam like
 * ExclusaoPedidoParam.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class VendaExclusaoItemParam : VendaItemBaseParam, IRemocaoParam
	{
		public string Motivo { get; set; }
		public List<int> DevolucaoEstoque { get; set; }
	}
}
