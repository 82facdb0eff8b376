/*
 * Order totals summary: people count, item amount and total always present, plus optional service,
 * delivery, VAT, discount and deson discount values.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class ValolesVendaModel
    {
        public int QuantidadePessoas { get; set; }
        public decimal ValorItens { get; set; }
        public decimal? ValorServico { get; set; }
        public decimal? ValorEntrega { get; set; }
        public decimal? ValorIva { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal? ValorDescontoIcmsDeson { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
