/*
 * Summarises one campaign's statement with naming fields, nullable credit and debit totals and a
 * final balance that is not nullable. A statement with no credits or debits can leave those two
 * totals null while SaldoFinal still reads zero.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class ExtratoResumoModel
    {
        public int CodigoCampanha { get; set; }
        public string NomeCampanha { get; set; }
        public string TipoCampanha { get; set; }
        public string MoedaSingular { get; set; }
        public string MoedaPlural { get; set; }

        public decimal? ValorCredito { get; set; }
        public decimal? ValorDebito { get; set; }
        public decimal SaldoFinal { get; set; }
    }
}
