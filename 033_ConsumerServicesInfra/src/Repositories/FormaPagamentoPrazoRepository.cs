/*
 * Lists the payment-term rows of a payment method. The repository sets no NewCondition, and its
 * key filter matches CODIGOFORMAPAGAMENTO.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class FormaPagamentoPrazoRepository : EFCrudRepository<FORMAPAGAMENTOPRAZO, System.Int32, ConsumerContext>, IFormaPagamentoPrazoRepository
    {
        public FormaPagamentoPrazoRepository(ConsumerContext context) : base(context)
        {
        }

        /// <summary>
        /// A lookup by id matches the payment method code, not a column unique to a single term
        /// row.
        /// </summary>
        protected override Expression<Func<FORMAPAGAMENTOPRAZO, bool>> GetExpression(Int32 id)
        {
            return r => r.CODIGOFORMAPAGAMENTO == id;
        }

        public IEnumerable<FORMAPAGAMENTOPRAZO> ListarAtivasPorForma(int codFormaPagamento)
        {
            // Eager-loads OPERADORACARTAO and drops rows whose term, payment method or card
            // operator is deleted. There is no AsNoTracking, so the results stay tracked by the
            // context.
            return Db.FORMAPAGAMENTOPRAZO.Include("OPERADORACARTAO").Where(r => r.CODIGOFORMAPAGAMENTO == codFormaPagamento && r.DATADELETE == null && r.FORMASPAGAMENTO.DATADELETE == null && r.OPERADORACARTAO.DATADELETE == null).ToList();
        }
    }
}
