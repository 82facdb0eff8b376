/*
 * Int-keyed PRODUTODETALHE contract adding a balance query, selectors, a complement listing, a
 * category lookup and a maximum sale price over several products.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IProdutoDetalheRepository : ICrudRepository<PRODUTODETALHE, int>
    {
        decimal RetornarSaldo(int codigo);
        PRODUTODETALHE Selecionar(int codigo);
        PRODUTODETALHE SelecionarPorProduto(int codProduto);
        IEnumerable<PRODUTODETALHE> ListarComplementos(int codProdutoDetalhe);
        /// <summary>
        /// Takes an int array of product codes and returns one decimal.
        /// </summary>
        decimal SelecionarMaiorPrecoVenda(int[] produtos);
        int SelecionarCategoria(int codProdutoDetalhe);
    }
}
