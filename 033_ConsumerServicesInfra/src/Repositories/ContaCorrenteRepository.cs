/*
 * Handles CONTACORRENTE entries keyed by integer CODIGO. It adds queries by order or by client: a
 * full ordered list for one order, and the single newest entry for an order or a client, where
 * newest means the highest CODIGO.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class ContaCorrenteRepository :
        EFCrudRepository<CONTACORRENTE, int, ConsumerContext>, IContaCorrenteRepository
    {
        public ContaCorrenteRepository(ConsumerContext context) : base(context)
        {
            // Passes the base class a predicate that is true for records whose CODIGO is still 0.
            NewCondition = r => r.CODIGO == 0;
        }
        #region Metodos

        protected override Expression<Func<CONTACORRENTE, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        public IEnumerable<CONTACORRENTE> ListarPorPedido(int codPedido)
        {
            Expression<Func<CONTACORRENTE, bool>> by = r => r.CODIGOPEDIDO == codPedido;

            // The query is tracked and ordered by CODIGO ascending. An order with no entries gives
            // an empty list.
            return Db.CONTACORRENTE.Where(by).OrderBy(r => r.CODIGO).ToList();
        }
        public CONTACORRENTE SelecionarUltimoPedido(int codPedido)
        {
            Expression<Func<CONTACORRENTE, bool>> by = r => r.CODIGOPEDIDO == codPedido;
            // Sorts by CODIGO descending and takes one row. For entries 5, 9 and 12 on order 7,
            // this returns 12. It returns null when the order has none.
            return Db.CONTACORRENTE.AsNoTracking().Where(by).OrderByDescending(r => r.CODIGO).Take(1).FirstOrDefault();
        }
        public CONTACORRENTE SelecionarUltimoCliente(int codCliente)
        {
            Expression<Func<CONTACORRENTE, bool>> by = r => r.CODIGOCLIENTE == codCliente;
            // Same selection as for an order, filtered by CODIGOCLIENTE instead.
            return Db.CONTACORRENTE.AsNoTracking().Where(by).OrderByDescending(r => r.CODIGO).Take(1).FirstOrDefault();
        }
        #endregion Metodos
    }
}
