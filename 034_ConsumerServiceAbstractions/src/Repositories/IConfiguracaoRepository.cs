/*
 * String-keyed CONFIGURACAO contract with a single lookup by a parametro string.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IConfiguracaoRepository : ICrudRepository<CONFIGURACAO, string>
    {
        CONFIGURACAO SelecionarConfiguracao(string parametro);
    }
}
