/*
 * Extends generic CRUD over PRODUTOS with a lookup that returns a single PRODUTOS for a
 * codProdutoDetalhe.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IProdutoRepository : ICrudRepository<PRODUTOS, int>
    {
        PRODUTOS SelecionarPorDetalhe(int codProdutoDetalhe);
    }
}
