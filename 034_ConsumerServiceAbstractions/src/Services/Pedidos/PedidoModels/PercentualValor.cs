/*
 * Holds a nullable percentage and a nullable amount side by side.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class PercentualValor
    {
        public decimal? Percentual { get; set; }
        public decimal? Valor { get; set; }
    }
}
