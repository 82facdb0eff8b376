namespace CALVONO.Consumer.Data.DbClient
{
    /// <summary>
    /// Taxas e descontos de um pedido (PEDIDOS).
    /// </summary>
    public class TaxaDesconto
    {
        public int Codigo { get; set; }
        public decimal? PercentualDesconto { get; set; }
        public decimal? PercentualTaxaServico { get; set; }
        public decimal TotalDesconto { get; set; }
        public decimal TotalServico { get; set; }
        public decimal ValorEntrega { get; set; }
    }
}
