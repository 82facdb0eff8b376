/*
 * Declares one parameterless Clear operation and does not extend IRepository.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IClearCmdRepository
    {
        void Clear();
    }
}
