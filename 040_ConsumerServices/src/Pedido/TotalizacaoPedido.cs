/*
 * Order totals in which only ValorTotalPedido and ValorRestantePagar compute; the remaining amount
 * is the order total minus the amount paid.
 */
namespace Consumer.Services.Pedido
{
    public class TotalizacaoPedido
    {
        public TotalizacaoItens Itens { get; set; }
        public decimal ValorTotalServico { get; set; }
        public decimal ValorTotalDesconto { get; set; }
        public decimal ValorTotalDescontoIcmsDeson { get; set; }
        public decimal ValorTotalEntrega { get; set; }
        public decimal ValorTotalIva { get; set; }
        /// <summary>
        /// Reads Itens, so Itens must be set first. For example, items 100, service 10, delivery 5,
        /// IVA 0 and discount 8 give 107.
        /// </summary>
        public decimal ValorTotalPedido { get { return Itens.ValorTotalItensNaoGorjeta + ValorTotalServico + ValorTotalEntrega + ValorTotalIva - ValorTotalDesconto - ValorTotalDescontoIcmsDeson; } }
        public decimal ValorTotalPago { get; set; }
        public decimal ValorRestantePagar { get { return ValorTotalPedido - ValorTotalPago; } }
        public decimal? PercentualDesconto { get; set; }
        public decimal? PercentualServico { get; set; }
    }
}
