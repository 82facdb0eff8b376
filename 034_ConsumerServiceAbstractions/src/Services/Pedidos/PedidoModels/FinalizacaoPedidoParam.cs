/*
 * Declares no members; FinalizacaoVendaParam holds one through its FinalizacaoPedido property.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class FinalizacaoPedidoParam
	{
	}
}
