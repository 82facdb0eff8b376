/*
 * CRUD repository for `APPS` rows, where the string key is matched against `NOMEAPPMENU`. Unlike
 * the integer-keyed repositories here, it sets no `NewCondition`.
 */
using Consumer.ServiceAbstractions.Repositories;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class AppRepository : EFCrudRepository<APPS, string, ConsumerContext>, IAppRepository
    {
        public AppRepository(ConsumerContext context) : base(context)
        {
        }

        protected override System.Linq.Expressions.Expression<System.Func<APPS, bool>> GetExpression(string id)
        {
            return r => r.NOMEAPPMENU == id;
        }
    }
}
