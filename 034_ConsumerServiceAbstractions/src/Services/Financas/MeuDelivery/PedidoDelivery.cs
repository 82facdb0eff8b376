/*
 * One delivery order row: its code, a nullable total and discount, a provider name and a cancelled
 * flag.
 */
namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    public class PedidoDelivery
    {
        public int Codigo { get; set; }
        public decimal? ValorTotal { get; set; }
        public string Provider { get; set; }
        public decimal? TotalDesconto { get; set; }
        public bool Cancelado { get; set; }
    }
}
