/*
 * Says whether an amount is read as a percentage (0) or as a value (1).
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public enum OpcoesPercentualValor
    {
        Percentual = 0, Valor = 1
    }
}
