/*
 * Values shown for one order alongside its PEDIDOS entity: discounts, item and service totals,
 * delivery, IVA, amounts to pay, paid and remaining, and the per-person share. All are plain
 * setters.
 */
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Pedido
{
    public class ValoresPedidoViewModel
    {
        public PEDIDOS PedidoEntity { get; set; }

        public decimal ValorDesconto { get; set; }
        public decimal ValorDescontoIcmsDeson { get; set; }
        public decimal ValorTotalItens { get; set; }
        public decimal ValorTotalServico { get; set; }
        public decimal ValorEntrega { get; set; }
        public decimal ValorIva { get; set; }
        public decimal ValorTotalPagar { get; set; }
        public decimal ValorTotalPago { get; set; }
        public decimal ValorRestantePagar { get; set; }
        public decimal ValorPorPessoa { get; set; }
    }
}
