/*
 * Sale finalization request that combines an optional collaborator, order finalization data, an
 * optional Fiado LancamentoParam, and a delivery-status flag that starts true.
 */
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class FinalizacaoVendaParam : OrigemBaseParam
	{
		public int? CodigoColaborador { get; set; }
		public FinalizacaoPedidoParam FinalizacaoPedido { get; set; }
        public LancamentoParam Fiado { get; set; }
		public bool FinalizarStatusDelivery { get; set; } = true;
	}
}
