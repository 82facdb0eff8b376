/*
 * Looks up online menu order rows linked to a consumer order code, on top of a generic EF CRUD
 * base. The constructor sets the base's test for an unsaved row and GetExpression supplies the key
 * match, while the two queries filter by CODIGOPEDIDOCONSUMER and return either every matching key
 * or one row.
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
    /// <summary>
    /// Repository over online menu orders keyed by CODIGOPEDIDOMELDANIA; every query here reads
    /// without tracking.
    /// </summary>
    public class MeldaNiaPedidoRepository : EFCrudRepository<MELDANIAPEDIDO, long, ConsumerContext>, IMeldaNiaPedidoRepository
    {
        #region -- Construtores --

        public MeldaNiaPedidoRepository(ConsumerContext context)
            : base(context)
        {
            // A row whose CODIGOPEDIDOMELDANIA is still 0 counts as new for the base repository.
            NewCondition = (r => r.CODIGOPEDIDOMELDANIA == 0);
        }

        #endregion -- Construtores --

        /// <summary>
        /// Maps a long id to an equality test on CODIGOPEDIDOMELDANIA, the key declared in the base
        /// type arguments.
        /// </summary>
        protected override Expression<Func<MELDANIAPEDIDO, bool>> GetExpression(long id) => r => r.CODIGOPEDIDOMELDANIA == id;

        #region -- Consultas --

        public IEnumerable<long> ListarCodigoPorPedido(int codPedido)
        {
            Expression<Func<MELDANIAPEDIDO, bool>> db = (r) => r.CODIGOPEDIDOCONSUMER == codPedido;

            // ToList runs the query here, so the caller gets a loaded list, which is empty when no
            // row has that consumer order code.
            return Db.MELDANIAPEDIDO
                    .AsNoTracking()
                    .Where(db)
                    .OrderBy(r => r.CODIGOPEDIDOCONSUMER)
                    .Select(r => r.CODIGOPEDIDOMELDANIA)
                    .ToList();
        }

        public MELDANIAPEDIDO SelecionarPedido(int codPedido)
        {
            Expression<Func<MELDANIAPEDIDO, bool>> by = (r) => r.CODIGOPEDIDOCONSUMER == codPedido;

            // Sorting by CODIGOPEDIDOMELDANIA makes FirstOrDefault pick the lowest code when one
            // consumer order has several rows, and it returns null when none match.
            return Db.MELDANIAPEDIDO
                    .AsNoTracking()
                    .Where(by)
                    .OrderBy(r => r.CODIGOPEDIDOMELDANIA)
                    .FirstOrDefault();
        }

        #endregion -- Consultas --
    }
}
