/*
 * Reads the system configuration as a SistemaConfig, and exposes ImportarProdutos, which takes a
 * bool and returns a nullable int that callers must check.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IConfigCmdRepository : IRepository
    {
        SistemaConfig Selecionar();

        int? ImportarProdutos(bool valor);
    }
}
