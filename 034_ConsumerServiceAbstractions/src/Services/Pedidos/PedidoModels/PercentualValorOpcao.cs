/*
 * Adds an OpcoesPercentualValor choice to the inherited percentage and amount pair.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class PercentualValorOpcao : PercentualValor
    {
        public OpcoesPercentualValor Opcao { get; set; }
    }
}
