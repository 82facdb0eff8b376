/*
 * Lists the processing operations for an order; Calcular, value 0, is the only member.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels
{
    public enum OperacoesProcessamentoPedido
    {
        Calcular = 0
    }
}
