/*
 * Reads NFCE rows for a given order through the generic EF CRUD base, with CODIGO as the long key.
 * The constructor and GetExpression set up the base, and ListarPedido gives every NFCE of one
 * order in key order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class NfceRepository : EFCrudRepository<NFCE, long, ConsumerContext>, INfceRepository
    {
        #region -- Construtores --

        public NfceRepository(ConsumerContext context)
            : base(context)
        {
            // CODIGO 0 is the base repository's sign of an unsaved NFCE.
            NewCondition = (r => r.CODIGO == 0);
        }

        #endregion -- Construtores --

        /// <summary>
        /// Finds an NFCE by matching the long id to CODIGO.
        /// </summary>
        protected override Expression<Func<NFCE, bool>> GetExpression(long id) => r => r.CODIGO == id;

        #region -- Consultas --

        public IEnumerable<NFCE> ListarPedido(int codPedido)
        {
            Expression<Func<NFCE, bool>> by = (r) => r.PEDIDO == codPedido;

            // Filters on the PEDIDO column, reads without tracking and sorts by CODIGO, giving an
            // empty list when the order has no NFCE.
            return Db.NFCE
                    .AsNoTracking()
                    .Where(by)
                    .OrderBy(r => r.CODIGO)
                    .ToList();
        }

        #endregion -- Consultas --
    }
}
