/*
 * Pairs a campaign name with three preformatted description strings that match the three fields of
 * ResumoDescricao.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class ResumoPontuacaoViewModel
    {
        public string NomeCampanha { get; set; }
        public string TotalResgatadoDescricao { get; set; }
        public string TotalGanhoDescricao { get; set; }
        public string SaldoFinalDescricao { get; set; }
    }
}
