/*
 * Repository for CONFIGICMS with a short key, built on EFCrudRepository; it sets NewCondition and
 * the key predicate.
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
    public class ConfigIcmsRepository
        : EFCrudRepository<CONFIGICMS, short, ConsumerContext>, IConfigIcmsRepository
    {
        public ConfigIcmsRepository(ConsumerContext context)
            : base(context)
        {
            // Gives the base NewCondition a predicate matching CODIGO 0, so a row whose code is
            // still zero satisfies it.
            NewCondition = r => r.CODIGO == 0; 
        }

        protected override System.Linq.Expressions.Expression<Func<CONFIGICMS, bool>> GetExpression(short id)
        {
            // Key lookup predicate: matches the row whose CODIGO equals id.
            return r => r.CODIGO == id;
        }
    }
}
