/*
 * Extends generic CRUD over USUARIOS with two single-row lookups, one by its own codigo and one by
 * a codContato.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Abstractions.Data.V2.Repositories.Crud;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IUsuarioRepository : ICrudRepository<USUARIOS, int>
    {
        USUARIOS Selecionar(int codigo);

        USUARIOS SelecionarContato(int codContato);
    }
}
