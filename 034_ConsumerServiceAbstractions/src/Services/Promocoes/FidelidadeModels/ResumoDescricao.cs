/*
 * Holds three display strings, each defaulting to a dash until a real description is assigned.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class ResumoDescricao
    {
        public string TotalResgatadoDescricao { get; set; } = "-";
        public string TotalGanhoDescricao { get; set; } = "-";
        public string SaldoFinalDescricao { get; set; } = "-";
    }
}
