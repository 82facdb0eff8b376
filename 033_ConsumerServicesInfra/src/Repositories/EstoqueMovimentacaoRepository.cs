/*
 * Stores and loads ESTOQUEMOVIMENTACAO rows through the shared EF CRUD base over ConsumerContext,
 * and only supplies the predicates keyed on the int CODIGO column.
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
    public class EstoqueMovimentacaoRepository : EFCrudRepository<ESTOQUEMOVIMENTACAO, int, ConsumerContext>, IEstoqueMovimentacaoRepository
    {
        public EstoqueMovimentacaoRepository(ConsumerContext context)
            : base(context)
        {
            // This predicate is handed to the base class and matches rows whose CODIGO is still 0.
            NewCondition = (r => (r.CODIGO == 0));
        }

        protected override Expression<Func<ESTOQUEMOVIMENTACAO, Boolean>> GetExpression(int id)
        {
            return r => (r.CODIGO == id);
        }
    }
}
