/*
 * A payment as shown on an order: method name, nullable paid amount and change, a note, and an
 * optional current account code and amount.
 */
namespace Consumer.ServiceAbstractions.Services.Financas.PagamentoModels
{
    public class PedidoPagamentoVisaoModel
    {
        public string FormaPagamento { get; set; }
        public decimal? ValorPago { get; set; }
        public string Observacao { get; set; }
        public decimal? ValorTroco { get; set; }
        public int? CodigoContaCorrente { get; set; }
        public decimal? ValorContaCorrente { get; set; }
    }
}
