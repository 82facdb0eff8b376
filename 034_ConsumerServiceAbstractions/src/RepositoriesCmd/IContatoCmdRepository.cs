/*
 * Returns a nullable next code, given the current code and a tipo string.
 */
using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IContatoCmdRepository : IRepository
    {
        int? SelecionarProximoCodigo(int codAtual, string tipo);
    }
}
