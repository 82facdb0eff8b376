/*
 * Three non-nullable amounts for an item: cost price, sale price and item value.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class ValoresItemModel
    {
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }
        public decimal ValorItem { get; set; }
    }
}
