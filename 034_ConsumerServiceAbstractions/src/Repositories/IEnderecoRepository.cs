/*
 * Int-keyed ENDERECO contract that lists rows for one int contact code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IEnderecoRepository : ICrudRepository<ENDERECO, int>
    {
        IEnumerable<ENDERECO> Listar(int codContato);
    }
}
