/*
 * Repository for CAIXA entities keyed by an int CODIGO, on the generic EF CRUD base. It supplies a
 * zero-key NewCondition and the lookup predicate.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class CaixaRepository : EFCrudRepository<CAIXA, int, ConsumerContext>, ICaixaRepository
    {
        public CaixaRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        /// <summary>
        /// An expression rather than a delegate, so the match can be translated into SQL.
        /// </summary>
        protected override Expression<Func<CAIXA, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }
    }
}
