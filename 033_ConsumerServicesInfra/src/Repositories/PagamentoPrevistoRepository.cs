/*
 * Handles PAGAMENTOSPREVISTOS records and lists those of one order. It leaves out soft-deleted
 * rows and, optionally, the rows that already have a DATAEFETIVACAO.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class PagamentoPrevistoRepository :
        EFCrudRepository<PAGAMENTOSPREVISTOS, int, ConsumerContext>, IPagamentoPrevistoRepository
    {
        public PagamentoPrevistoRepository(ConsumerContext context) : base(context)
        {
            // Base-class predicate that is true for records whose CODIGO is still 0.
            NewCondition = r => r.CODIGO == 0;
        }
        #region Metodos

        protected override Expression<Func<PAGAMENTOSPREVISTOS, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        public IEnumerable<PAGAMENTOSPREVISTOS> ListarPedido(int codPedido, bool apenasNaoEfetivados)
        {
            // Rows with a DATADELETE value count as deleted and are never listed.
            Expression<Func<PAGAMENTOSPREVISTOS, bool>> by = r => r.CODIGOPEDIDO == codPedido && r.DATADELETE == null;

            if (apenasNaoEfetivados)
                by = by.And(r => r.DATAEFETIVACAO == null);

            // The list is untracked and ordered by CODIGO ascending. It is empty when nothing
            // matches.
            return (Db.PAGAMENTOSPREVISTOS.AsNoTracking()).Where(by).OrderBy(r => r.CODIGO).ToList();
        }
        #endregion Metodos
    }
}
