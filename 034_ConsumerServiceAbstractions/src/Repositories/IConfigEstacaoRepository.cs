/*
 * Int-keyed CONFIGESTACAO contract with one lookup by a composite key.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IConfigEstacaoRepository : ICrudRepository<CONFIGESTACAO, int>
    {
        /// <summary>
        /// The key has three parts: a short station code, a grupo string and a parametro string.
        /// </summary>
        CONFIGESTACAO Selecionar(short codEstacao, string grupo, string parametro);
    }
}
