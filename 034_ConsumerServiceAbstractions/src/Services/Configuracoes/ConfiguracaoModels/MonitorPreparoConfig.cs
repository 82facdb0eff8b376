/*
 * Holds how long items stay visible on the preparation monitor.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class MonitorPreparoConfig
    {
        public int TempoVisibilidade { get; set; }
    }
}
