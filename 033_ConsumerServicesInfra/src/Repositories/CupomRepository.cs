/*
 * Gives CRUD access to CUPOM rows through the generic EF repository, keyed by CODIGO. Rows with
 * CODIGO 0 satisfy NewCondition.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class CupomRepository : EFCrudRepository<CUPOM, Int32, ConsumerContext>, ICupomRepository
    {
        public CupomRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        /// <summary>
        /// Key predicate the base class uses for lookups by id.
        /// </summary>
        protected override Expression<Func<CUPOM, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }
    }
}
