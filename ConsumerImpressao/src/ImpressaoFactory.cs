/*
 * Wraps a local print configuration in a new ImpressaoParam, leaving AppDataFolder null for the
 * caller to set.
 */
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;

namespace Consumer.Impressao
{
    public static class ImpressaoFactory
    {
        public static ImpressaoParam CriarParam(ImpressaoLocalConfig config)
        {
            return new ImpressaoParam { ImpressaoLocal = config };
        }
    }
}
