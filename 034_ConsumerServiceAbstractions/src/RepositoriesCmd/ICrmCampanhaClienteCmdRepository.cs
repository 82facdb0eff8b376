/*
 * Saves a client under a campaign by their codes, returns int?, and does not extend IRepository.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface ICrmCampanhaClienteCmdRepository
    {
        int? SalvarCliente(int codCampanha, int codCliente);
    }
}
