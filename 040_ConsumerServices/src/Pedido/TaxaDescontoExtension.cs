using CALVONO.Consumer.Data.DbClient;

namespace Consumer.Services.Pedido
{
    public static class TaxaDescontoExtension
    {
        public static bool PossuiServico(this TaxaDesconto taxaDesconto)
        {
            // Any percentage of zero or more counts as having service, so a zero rate with a zero
            // total still returns true.
            return taxaDesconto.TotalServico > 0 || taxaDesconto.PercentualTaxaServico >= 0;
        }
    }
}
