/*
 * Holds the integration switches, one version number and a custom delivery provider with its own
 * flag.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.DHCmd;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class IntegracaoConfig
    {
        public bool MeldaNiaAtivo { get; set; }
        public bool DeliveryHubAtivo { get; set; }
        public bool DidiAtivo { get; set; }
        /// <summary>
        /// Nullable short; null when no version is set.
        /// </summary>
        public short? MeldaniaVersao { get; set; }

        /// <summary>
        /// Null until a provider is assigned, whatever DeliveryCustomAtivo says.
        /// </summary>
        public ProviderIdInfo DeliveryCustomProvider { get; set; }
        public bool DeliveryCustomAtivo { get; set; }
    }
}
