/*
 * Origin-aware request that wraps an ExclusaoPagamentoParam, carried in its ExcluirPagamentoParam
 * property.
 */
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class ExcluirPedidoSemItensParam : OrigemBaseParam
	{
		public ExclusaoPagamentoParam ExcluirPagamentoParam { get; set; }
	}
}
