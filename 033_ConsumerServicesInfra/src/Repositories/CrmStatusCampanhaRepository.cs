/*
 * Repository for CRMSTATUSCAMPANHA, keyed by a short CODIGO and based on the generic EF CRUD
 * repository. It adds only the key predicate and sets no NewCondition.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class CrmStatusCampanhaRepository : EFCrudRepository<CRMSTATUSCAMPANHA, short, ConsumerContext>, ICrmStatusCampanhaRepository
    {
        public CrmStatusCampanhaRepository(ConsumerContext context) : base(context) { }

        /// <summary>
        /// The short parameter matches the key type declared in the base generic arguments.
        /// </summary>
        protected override Expression<Func<CRMSTATUSCAMPANHA, bool>> GetExpression(short id)
        {
            return r => r.CODIGO == id;
        }
    }
}
