/*
 * Repository for CONFIGLOCAL keyed by the string MAQUINAID, built on EFCrudRepository.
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
    public class ConfigLocalRepository
        : EFCrudRepository<CONFIGLOCAL, string, ConsumerContext>, IConfigLocalRepository
    {
        public ConfigLocalRepository(ConsumerContext context)
            : base(context)
        {
            // Gives NewCondition a predicate that holds when MAQUINAID is null or empty.
            NewCondition = r => string.IsNullOrEmpty(r.MAQUINAID); 
        }

        protected override System.Linq.Expressions.Expression<Func<CONFIGLOCAL, bool>> GetExpression(string id)
        {
            // Key lookup predicate: matches on MAQUINAID by string equality.
            return r => r.MAQUINAID == id;
        }
    }
}
