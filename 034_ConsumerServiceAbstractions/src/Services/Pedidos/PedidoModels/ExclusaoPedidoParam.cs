/*
 * Removal request with an admin user code, a reason text and the DevolucaoEstoque integer list,
 * which starts as null because no initialiser is set.
 */
using Consumer.ServiceAbstractions.Services.All;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class ExclusaoPedidoParam : OrigemBaseParam, IRemocaoParam
    {
		public int CodigoUsuarioAdmin { get; set; }
		public string Motivo { get; set; }
        public List<int> DevolucaoEstoque { get; set; }
    }
}
