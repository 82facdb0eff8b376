using CALVONO.Consumer.Data.DbClient;

namespace Consumer.Services.Pedido
{
    public static class TaxaDescontoExtension
    {
        public static bool PossuiServico(this TaxaDesconto taxaDesconto)
        {
            // A service total or a service percentage above zero counts as having service.
            return taxaDesconto.TotalServico > 0 || taxaDesconto.PercentualTaxaServico > 0;
        }
    }
}
