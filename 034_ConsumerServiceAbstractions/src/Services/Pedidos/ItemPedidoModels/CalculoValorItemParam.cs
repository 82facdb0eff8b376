using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Options for calculating an item's value.
    /// </summary>
    public class CalculoValorItemParam
    {
        /// <summary>
        /// Significa que está sendo calculado filho, pois o parâmetro precisa ser passado como quantidade atual do pai
        /// </summary>
        public decimal? QuantidadePai { get; set; }
        /// <summary>
        /// When true, the calculation is asked to apply the minimum value.
        /// </summary>
        public bool AtribuirMinimo { get; set; }
    }
}
