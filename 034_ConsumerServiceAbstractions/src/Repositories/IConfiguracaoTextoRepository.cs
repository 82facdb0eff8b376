/*
 * Int-keyed CONFIGURACAOTEXTO contract that is nevertheless looked up by a parametro string.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IConfiguracaoTextoRepository : ICrudRepository<CONFIGURACAOTEXTO, int>
    {
        CONFIGURACAOTEXTO SelecionarParametro(string parametro);
    }
}
