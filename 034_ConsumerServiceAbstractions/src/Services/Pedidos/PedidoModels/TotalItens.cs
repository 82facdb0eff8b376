/*
 * Six decimal totals for an order's items, split by whether tips are included, plus separate
 * calculation bases for service and discount and an ICMS deson total.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class TotalItens
    {
        public decimal ValorTotalItensIncuindoGorjeta { get; set; }
        public decimal ValorTotalItensNaoGorjeta { get; set; }
        public decimal ValorTotalItensGorjeta { get; set; }
        public decimal ValorBaseCalculoServico { get; set; }
        public decimal ValorBaseCalculoDesconto { get; set; }
        public decimal ValorTotalIcmsDeson { get; set; }
    }
}
