/*
 * Gives CRUD access to FORMASPAGAMENTO rows through the generic EF repository, keyed by CODIGO.
 * Unlike most sibling repositories, it sets no NewCondition in its constructor.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class FormaPagamentoRepository : EFCrudRepository<FORMASPAGAMENTO, System.Int32, ConsumerContext>, IFormaPagamentoRepository
    {
        public FormaPagamentoRepository(ConsumerContext context) : base(context)
        {
        }

        protected override Expression<Func<FORMASPAGAMENTO, bool>> GetExpression(Int32 id)
        {
            return r => r.CODIGO == id;
        }
    }
}
