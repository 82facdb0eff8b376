/*
 * Maps PRODUTOS to the generic EF CRUD base, keyed by int CODIGO. It adds a lookup that reaches a
 * product through one of its PRODUTODETALHE rows.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class ProdutoRepository : EFCrudRepository<PRODUTOS, int, ConsumerContext>, IProdutoRepository
    {
        public ProdutoRepository(ConsumerContext context) : base(context)
        {
            // An entity whose CODIGO is still 0 satisfies this condition.
            NewCondition = r => r.CODIGO == 0;
        }

        protected override System.Linq.Expressions.Expression<System.Func<PRODUTOS, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Returns the product that owns a detail row, or null when that detail code does not exist
        /// or is soft-deleted (DATADELETE set). AsNoTracking leaves the returned product detached
        /// from the context.
        /// </summary>
        public PRODUTOS SelecionarPorDetalhe(int codProdutoDetalhe)
        {
            System.Linq.Expressions.Expression<Func<PRODUTODETALHE, bool>> exp = r => r.CODIGO == codProdutoDetalhe
                                                                              && r.DATADELETE == null;

            return Db.PRODUTODETALHE
                .AsNoTracking()
                .Where(exp)
                .Select(r => r.PRODUTOS)
                .FirstOrDefault();
        }
    }
}
