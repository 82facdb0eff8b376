/*
 * Repository for CRMCAMPANHA with an int key, built on EFCrudRepository over ConsumerContext; it
 * adds only the key predicate.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq.Dynamic;

namespace Consumer.Services.Infra.Repositories
{
    public class CrmCampanhaRepository
        : EFCrudRepository<CRMCAMPANHA, int, ConsumerContext>, ICrmCampanhaRepository
    {
        public CrmCampanhaRepository(ConsumerContext context)
            : base(context) { }

        protected override System.Linq.Expressions.Expression<Func<CRMCAMPANHA, bool>> GetExpression(int id)
        {
            // Key lookup predicate: id 7 matches only the row whose CODIGO is 7.
            return r => r.CODIGO == id;
        }
    }


}
