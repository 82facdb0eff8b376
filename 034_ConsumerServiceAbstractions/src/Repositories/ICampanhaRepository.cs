/*
 * Int-keyed CAMPANHA contract with a parameterless bool check and a code listing.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface ICampanhaRepository : ICrudRepository<CAMPANHA, int>
    {
        bool VerificarAtiva();
        /// <summary>
        /// The apenasAtivos flag is the only input, and the result is int codes, not CAMPANHA
        /// entities.
        /// </summary>
        IEnumerable<int> ListarCodigo(bool apenasAtivos);
    }
}
