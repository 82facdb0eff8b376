/*
 * Int-keyed OBSERVACOES contract with two lookups by description.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IObservacaoRepository : ICrudRepository<OBSERVACOES, int>
    {
        OBSERVACOES Selecionar(string descricao);
        /// <summary>
        /// Overload that adds an int category code to the description lookup.
        /// </summary>
        OBSERVACOES Selecionar(string descricao, int codCategoria);
    }
}
