/*
 * Int-keyed PRODUTOFICHA contract whose queries take a product-detail code and, for two of them, a
 * nullable ProdutoTipos filter from CALVONO.Common.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IProdutoFichaRepository : ICrudRepository<PRODUTOFICHA, int>
    {
        /// <summary>
        /// Returns int codes, while ListarProdutoFicha takes the same arguments and returns
        /// entities.
        /// </summary>
        IEnumerable<int> ListarCodigoProdutoFicha(int codProdutoDetalhe,
            ProdutoTipos? tipo);
        IEnumerable<PRODUTOFICHA> ListarProdutoFicha(int codProdutoDetalhe,
            ProdutoTipos? tipo);
        /// <summary>
        /// Returns PRODUTODETALHE rather than PRODUTOFICHA entities, and takes no type filter.
        /// </summary>
        IEnumerable<PRODUTODETALHE> ListarProdutoDetalhe(int codProdutoDetalhe);
    }
}
