/*
 * Turns a loyalty transaction summary's figures into display text. Each method branches on
 * Campanha.Tipo: the exact, case-sensitive string "Cashback" gives a current-culture currency
 * string. Any other type gives a whole-number count followed by the campaign's singular or plural
 * currency word. The redeemed and earned totals show "-" when there is no campaign or the total is
 * not positive. The final balance shows "0" in that case instead.
 */
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;

namespace Consumer.Services.Fidelidade
{
    public static class ResumoTransacaoFidelidadeExtensions
    {
        public static string TotalResgatadoDescricao(
            this ResumoTransacaoFidelidade self)
        {
            if(self.Campanha != null && self.TotalResgatado > 0)
            {
                if (self.Campanha.Tipo == "Cashback")
                {
                    var totalResgatado = self.TotalResgatado;
                    return totalResgatado.ToString("c", System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    // Only amounts above 1 take the plural word, so exactly 1 and fractions such
                    // as 0.5 take the singular. "n0" rounds to a whole number with current-culture
                    // grouping, so 1250 prints as "1,250" in an English culture, followed by
                    // MoedaPlural.
                    var palavraMoedaParaExibir = self.TotalResgatado > 1 ? 
                        self.Campanha.MoedaPlural : self.Campanha.MoedaSingular;
                    var totalResgatado = self.TotalResgatado;
                    return totalResgatado.ToString("n0") + " " +
                        palavraMoedaParaExibir;
                }
            }

            return "-";
        }

        public static string TotalGanhoDescricao(
            this ResumoTransacaoFidelidade self)
        {
            if (self.Campanha != null && self.TotalGanho > 0)
            {
                if (self.Campanha.Tipo == "Cashback")
                {
                    var totalGanho = self.TotalGanho;
                    return totalGanho.ToString("c", System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    // This uses the same singular and plural rule as the redeemed total: 1 gives
                    // MoedaSingular and 2 gives MoedaPlural.
                    var palavraMoedaParaExibir = self.TotalGanho > 1 ? 
                        self.Campanha.MoedaPlural : self.Campanha.MoedaSingular;
                    var totalGanho = self.TotalGanho;
                    return totalGanho.ToString("n0") + " " + palavraMoedaParaExibir;
                }
            }

            return "-";
        }

        public static string SaldoFinalDescricao(
            this ResumoTransacaoFidelidade self)
        {
            var retorno = "0";
            if (self.Campanha != null)
            {
                // A cashback balance is formatted whatever its sign, so zero or negative balances
                // still appear as currency. Other types keep the "0" default unless the balance is
                // positive.
                if (self.Campanha.Tipo == "Cashback")
                {
                    var saldoFinal = self.SaldoFinal;
                    retorno = saldoFinal.ToString("c", System.Globalization.CultureInfo.CurrentCulture);
                }
                else if (self.SaldoFinal > 0)
                {
                    var palavraMoedaParaExibir = self.SaldoFinal > 1 ? 
                        self.Campanha.MoedaPlural : self.Campanha.MoedaSingular;
                    var saldoFinal = self.SaldoFinal;
                    retorno = saldoFinal.ToString("n0") + " " + palavraMoedaParaExibir;
                }
            }

            return retorno;
        }

        public static string NomeCampanha(this ResumoTransacaoFidelidade self)
        {
            // Returns null rather than throwing when the summary has no campaign.
            return self.Campanha?.Nome;
        }
    }
}
