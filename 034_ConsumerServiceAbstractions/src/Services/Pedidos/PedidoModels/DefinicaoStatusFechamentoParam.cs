/*
 * Asks for a PedidosStatusFechamento to be applied, with a flag, false unless set, to also update
 * values.
 */
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class DefinicaoStatusFechamentoParam : OrigemBaseParam
	{
		public PedidosStatusFechamento StatusFechamento { get; set; }
		public bool AtualizarValores { get; set; }
	}
}
