/*
 * Gives LOG rows CRUD access through the shared EF base over ConsumerContext and supplies
 * predicates keyed on the int CODIGO column.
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
    public class LogRepository : EFCrudRepository<LOG, int, ConsumerContext>, ILogRepository
    {
        public LogRepository(ConsumerContext context)
            : base(context)
        {
            // This predicate is given to the base class and matches rows whose CODIGO is still 0,
            // the int default.
            NewCondition = (r => (r.CODIGO == 0));
        }

        protected override Expression<Func<LOG, Boolean>> GetExpression(int id)
        {
            return r => (r.CODIGO == id);
        }
    }
}
