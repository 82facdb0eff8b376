using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;

namespace Consumer.Impressao
{
    /// <summary>
    /// Print job parameters for this machine.
    /// </summary>
    public class ImpressaoParam
    {
        public ImpressaoLocalConfig ImpressaoLocal { get; set; }
        public string AppDataFolder { get; set; }
    }
}
