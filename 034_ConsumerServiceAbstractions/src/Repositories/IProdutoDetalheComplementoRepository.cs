/*
 * Int-keyed PRODUTODETALHECOMPLEMENTO contract addressed by a pair made of a product-detail code
 * and a complement code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IProdutoDetalheComplementoRepository : ICrudRepository<PRODUTODETALHECOMPLEMENTO, int>
    {
        /// <summary>
        /// Both codes are nullable here, so either side of the pair can be left out of the listing.
        /// </summary>
        IEnumerable<PRODUTODETALHECOMPLEMENTO> Listar(int? codProdutoDetalhe,
            int? codProdutoDetalheComplemento);
        /// <summary>
        /// Both codes are required here, and the method returns a single row.
        /// </summary>
        PRODUTODETALHECOMPLEMENTO Selecionar(int codProdutoDetalhe,
            int codProdutoDetalheComplemento);
    }
}
