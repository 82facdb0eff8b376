/*
 * Looks up the provider info for one order, given its code.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IOrderIntegrationCmdRepository
    {
        OrderIntegrationCmd.ProviderInfo SelecionarProviderInfo(int codPedido);
    }
}
