/*
 * Reads the first integration's provider info, and a string config parameter chosen by a short
 * providerId and a name.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IDHCmdRepository
    {
        DHCmd.ProviderIdInfo SelecionarPrimeiraIntegracao();

        string SelecionarParametroConfig(short providerId, string paramName);
    }
}
