/*
 * Plain container for an order's value summary: items, service, discounts, delivery, IVA, total,
 * paid and remaining. Nothing here computes or checks these values.
 */
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Pedido
{
    public class ResumoValoresPedido
    {
        public decimal ValorItens { get; set; }
        public decimal ValorServico { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorDescontoIcmsDeson { get; set; }
        public decimal ValorEntrega { get; set; }
        public decimal ValorIva { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorRestantePagar { get; set; }
    }
}
