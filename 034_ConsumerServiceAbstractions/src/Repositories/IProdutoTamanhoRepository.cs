/*
 * Extends generic CRUD over PRODUTOTAMANHO with a query that returns a sequence of PRODUTOTAMANHO
 * rows for one codProduto.
 */
using System.Collections.Generic;

using Consumer.Abstractions.Data.V2.Repositories.Crud;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IProdutoTamanhoRepository : ICrudRepository<PRODUTOTAMANHO, int>
    {
        IEnumerable<PRODUTOTAMANHO> SelecionarTamanhosProduto(int codProduto);
    }
}
