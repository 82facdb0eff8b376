/*
 * Repository for CRMTIPOCAMPANHA, keyed by a short CODIGO on the generic EF CRUD base. It supplies
 * only the key predicate and sets no NewCondition.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class CrmTipoCampanhaRepository : EFCrudRepository<CRMTIPOCAMPANHA, short, ConsumerContext>, ICrmTipoCampanhaRepository
    {
        public CrmTipoCampanhaRepository(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Kept as an expression, so the key comparison can be translated into SQL by the provider.
        /// </summary>
        protected override Expression<Func<CRMTIPOCAMPANHA, bool>> GetExpression(short id)
        {
            return r => r.CODIGO == id;
        }
    }
}
