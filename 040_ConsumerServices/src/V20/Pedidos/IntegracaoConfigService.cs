/*
 * Exposes one lookup that returns the first integration provider id from the DeliveryHub command
 * unit, wrapped in a SingleResponse.
 */
using System;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.DHCmd;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Pedidos
{
    public class IntegracaoConfigService : ServiceUnit, IIntegracaoConfigService
    {
        public SingleResponse<ProviderIdInfo> SelecionarPrimeiroProviderId()
        {
            try
            {
                // Any exception from the lookup is logged and returned inside a SingleResponse
                // instead of being thrown.
                return new SingleResponse<ProviderIdInfo>(Options.CmdUnit.DeliveryHub.SelecionarPrimeiraIntegracao());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ProviderIdInfo>(ex);
            }
        }
    }
}
