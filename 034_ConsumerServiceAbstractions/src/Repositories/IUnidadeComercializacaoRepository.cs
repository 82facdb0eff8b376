/*
 * Extends generic CRUD over UNIDADECOMERCIALIZACAO, with short rather than int as its type
 * argument, and adds a lookup by sigla string.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IUnidadeComercializacaoRepository : ICrudRepository<UNIDADECOMERCIALIZACAO, short>
    {
        UNIDADECOMERCIALIZACAO SelecionarSigla(string sigla);
    }
}
