/*
 * Single query with no arguments that returns a ProviderIdInfo, named as the first one.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.DHCmd;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IIntegracaoConfigService
    {
        SingleResponse<ProviderIdInfo> SelecionarPrimeiroProviderId();
    }
}
