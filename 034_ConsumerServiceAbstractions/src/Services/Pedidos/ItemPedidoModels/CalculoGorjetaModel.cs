/*
 * Optional normal and excess amounts for a tip calculation.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class CalculoGorjetaModel
    {
        public decimal? ValorNormal { get; set; }
        public decimal? ValorExcedente { get; set; }
    }
}
