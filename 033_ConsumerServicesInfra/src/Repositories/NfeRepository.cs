/*
 * Reads NFE rows for a given order through the generic EF CRUD base, with CODIGO as the long key.
 * The constructor and GetExpression set up the base, and ListarPedido gives every NFE of one order
 * in key order.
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
    public class NfeRepository : EFCrudRepository<NFE, long, ConsumerContext>, INfeRepository
    {
        #region -- Construtores --

        public NfeRepository(ConsumerContext context)
            : base(context)
        {
            // CODIGO 0 is the base repository's sign of an unsaved NFE.
            NewCondition = (r => r.CODIGO == 0);
        }

        #endregion -- Construtores --

        /// <summary>
        /// Finds an NFE by matching the long id to CODIGO.
        /// </summary>
        protected override Expression<Func<NFE, bool>> GetExpression(long id) => r => r.CODIGO == id;

        #region -- Consultas --

        public IEnumerable<NFE> ListarPedido(int codPedido)
        {
            Expression<Func<NFE, bool>> by = (r) => r.CODIGOPEDIDO == codPedido;

            // The order link here is CODIGOPEDIDO, not PEDIDO as on NFCE; rows come untracked,
            // sorted by CODIGO, or an empty list.
            return Db.NFE
                    .AsNoTracking()
                    .Where(by)
                    .OrderBy(r => r.CODIGO)
                    .ToList();
        }

        #endregion -- Consultas --
    }
}
