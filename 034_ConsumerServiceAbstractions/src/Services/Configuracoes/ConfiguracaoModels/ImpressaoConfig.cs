/*
 * Holds one printing flag that summarizes item totals.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class ImpressaoConfig
    {
        public bool ResumirTotalItens { get; set; }
    }
}
