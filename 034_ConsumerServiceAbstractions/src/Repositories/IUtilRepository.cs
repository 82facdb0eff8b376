/*
 * Declares a repository that is not CRUD and whose only operation takes a logger and returns a
 * bool.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects.Logging;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IUtilRepository : IRepository
    {
        bool TestarConexao(ILogger logger);
    }
}
