/*
 * Order summary with an id, a display id and four nullable decimal totals for service, items,
 * delivery fee and discount.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class PedidosConsumerModel
    {
        public string OrderId { get; set; }
        public string DisplayId { get; set; }
        public decimal? TotalServico { get; set; }
        public decimal? TotalItens { get; set; }
        public decimal? TaxaDeEntrega { get; set; }
        public decimal? TotalDesconto { get; set; }
    }
}
