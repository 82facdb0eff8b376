/*
 * Queries payments of an order, treating a row as active while DATADELETE is null. Callers can
 * test for any active payment, list payments or only their keys with an optional active filter, or
 * check whether a card payment with the same value, observation, authorization number and NSU
 * already exists. All queries go through the generic EF CRUD base with CODIGO as the int key.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class PagamentoRepository : EFCrudRepository<PAGAMENTOS, int, ConsumerContext>, IPagamentoRepository
    {
        #region -- Construtores --

        public PagamentoRepository(ConsumerContext context)
            : base(context)
        {
            // CODIGO 0 is the base repository's sign of an unsaved payment.
            NewCondition = (r => r.CODIGO == 0);
        }

        #endregion -- Construtores --

        protected override Expression<Func<PAGAMENTOS, bool>> GetExpression(int id) => r => r.CODIGO == id;

        #region -- Consultas --
        public bool VerificarPagamentoAtivo(int codPedido)
        {
            // A payment counts as active only while DATADELETE is null, so soft-deleted rows are
            // ignored here.
            Expression<Func<PAGAMENTOS, bool>> by = (r) => r.CODIGOPEDIDO == codPedido &&  r.DATADELETE == null;

            // Any only asks the database whether a row exists, loading no entity.
            return Db.PAGAMENTOS.Any(by);
        }

        public IEnumerable<PAGAMENTOS> ListarPedido(int codPedido, bool apenasAtivos)
        {
            Expression<Func<PAGAMENTOS, bool>> by = (r) => r.CODIGOPEDIDO == codPedido;
            // With apenasAtivos false the filter keeps deleted rows too, so the list covers every
            // payment ever made on the order.
            if (apenasAtivos)
            {
                by = by.And(r => r.DATADELETE == null);
            }

            // Results are untracked and sorted by CODIGO, or an empty list when the order has no
            // payments.
            return Db.PAGAMENTOS
                    .AsNoTracking()
                    .Where(by)
                    .OrderBy(r => r.CODIGO)
                    .ToList();
        }

        public IEnumerable<int> ListarCodigoPedido(int codPedido, bool apenasAtivos)
        {
            Expression<Func<PAGAMENTOS, bool>> by = (r) => r.CODIGOPEDIDO == codPedido;
            // Same filter as ListarPedido, but only the CODIGO values are selected, in ascending
            // order.
            if (apenasAtivos)
            {
                by = by.And(r => r.DATADELETE == null);
            }

            return Db.PAGAMENTOS
                    .AsNoTracking()
                    .Where(by)
                    .OrderBy(r => r.CODIGO)
                    .Select(r => r.CODIGO)
                    .ToList();
        }

        public bool VerificarPagamentoIntegrado(decimal valor, string observacao, string numeroAutorizacao, long? nsuTransacao)
        {
            // Value, observation and authorization number must match exactly; the NSU either
            // matches or is null in the stored row, so with nsuTransacao null only rows without an
            // NSU match. For example, a stored row with NSU null and the same other fields matches
            // any NSU passed in.
            Expression<Func<PAGAMENTOS, bool>> by = (r) =>
            r.VALOR == valor &&
            r.OBSERVACAO == observacao &&
            r.NUMEROAUTORIZACAOCARTAO == numeroAutorizacao &&
            (
                r.NSUTRANSACAO == nsuTransacao ||
                r.NSUTRANSACAO == default(long?)
            );
            
            // The check spans every order and includes deleted payments, since neither
            // CODIGOPEDIDO nor DATADELETE is filtered.
            return Db.PAGAMENTOS.Where(by).Any();
        }


        #endregion -- Consultas --
    }
}
