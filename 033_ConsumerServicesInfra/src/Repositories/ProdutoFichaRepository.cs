/*
 * Repository for PRODUTOFICHA rows, which link a product detail to the detail items it contains.
 * Queries start from the owning CODIGOPRODUTODETALHE. Two of them can be narrowed by product type
 * through the item's product. Results are loaded into lists before returning, and none of the
 * queries filter on deletion dates.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

#endregion

namespace Consumer.Services.Infra.Repositories
{
    public class ProdutoFichaRepository : CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud.EFCrudRepository<
            PRODUTOFICHA, int, ConsumerContext>,
        IProdutoFichaRepository
    {
        public ProdutoFichaRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        protected override System.Linq.Expressions.Expression<Func<PRODUTOFICHA, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Returns the item codes (CODIGOPRODUTODETALHEITEM), not the codes of the PRODUTOFICHA
        /// rows. A null tipo skips the type condition and returns every item.
        /// </summary>
        public IEnumerable<int> ListarCodigoProdutoFicha(int codProdutoDetalhe, ProdutoTipos? tipo)
        {
            System.Linq.Expressions.Expression<Func<PRODUTOFICHA, bool>> filtro =
                r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe;
            // The enum is compared as an int with CODIGOPRODUTOTIPO of the item's product.
            if (tipo != null)
                filtro = filtro.And(r => r.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)tipo);

            return Db.PRODUTOFICHA
                .Where(filtro)
                .Select(r => r.CODIGOPRODUTODETALHEITEM)
                .ToList();
        }

        /// <summary>
        /// Applies the same filter as ListarCodigoProdutoFicha but returns the PRODUTOFICHA
        /// entities themselves.
        /// </summary>
        public IEnumerable<PRODUTOFICHA> ListarProdutoFicha(int codProdutoDetalhe, ProdutoTipos? tipo)
        {
            System.Linq.Expressions.Expression<Func<PRODUTOFICHA, bool>> filtro =
                r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe;
            if (tipo != null)
                filtro = filtro.And(r => r.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)tipo);

            return Db.PRODUTOFICHA
                .Where(filtro)
                .ToList();
        }

        /// <summary>
        /// Returns the related PRODUTODETALHEITEM entities for every link row, with no type filter.
        /// </summary>
        public IEnumerable<PRODUTODETALHE> ListarProdutoDetalhe(int codProdutoDetalhe)
        {
            return Db.PRODUTOFICHA
                .Where(r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe)
                .Select(r => r.PRODUTODETALHEITEM)
                .ToList();
        }
    }
}
