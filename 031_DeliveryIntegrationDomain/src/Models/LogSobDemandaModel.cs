/*
 * Log row for an on-demand delivery: order and quote ids, order, delivery and on-demand amounts as
 * decimals, payment method and status.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class LogSobDemandaModel
    {
        public string CodigoPedidoIfood { get; set; }
        public string CotacaoId { get; set; }
        public decimal ValorPedido { get; set; }
        public decimal ValorEntrega { get; set; }
        public decimal ValorSobDemanda { get; set; }
        public string MetodoPagamento { get; set; }
        public string Status { get; set; }
    }
}
