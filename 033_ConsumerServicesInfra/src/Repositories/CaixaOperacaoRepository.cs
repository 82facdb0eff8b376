/*
 * CRUD repository for `CAIXAOPERACAO` rows keyed by integer `CODIGO`, with `CODIGO == 0` given to
 * the base as `NewCondition`.
 */
using System;

using Consumer.ServiceAbstractions.Repositories;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class CaixaOperacaoRepository : EFCrudRepository<CAIXAOPERACAO, int, ConsumerContext>, ICaixaOperacaoRepository
    {
        public CaixaOperacaoRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        protected override System.Linq.Expressions.Expression<System.Func<CAIXAOPERACAO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }
    }
}
