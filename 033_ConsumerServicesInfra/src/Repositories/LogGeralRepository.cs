/*
 * Gives LOGGERAL rows CRUD access through the shared EF base over ConsumerContext; its key type is
 * long, unlike the int-keyed repositories beside it.
 */
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class LogGeralRepository : EFCrudRepository<LOGGERAL, long, ConsumerContext>, ILogGeralRepository
    {
        public LogGeralRepository(ConsumerContext context)
            : base(context)
        {
            NewCondition = (r => (r.CODIGO == 0));
        }

        protected override Expression<Func<LOGGERAL, Boolean>> GetExpression(long id)
        {
            // Compares the long id with CODIGO inside an expression tree so EF translates it to
            // SQL.
            return r => (r.CODIGO == id);
        }
    }
}
