/*
 * Gives IFOODPEDIDO rows CRUD access through the shared EF base, keyed on the string
 * CODIGOPEDIDOIFOOD, and adds a lookup from an int CODIGOPEDIDOCONSUMER to its CODIGOPEDIDOIFOOD
 * values.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class IFoodPedidoRepository : EFCrudRepository<IFOODPEDIDO, string, ConsumerContext>, IIFoodPedidoRepository
    {
        public IFoodPedidoRepository(ConsumerContext context)
            : base(context)
        {
            NewCondition = (r => (r.CODIGOPEDIDOIFOOD == ""));
        }

        protected override Expression<Func<IFOODPEDIDO, Boolean>> GetExpression(string id)
        {
            return r => (r.CODIGOPEDIDOIFOOD == id);
        }

        /// <summary>
        /// The Select step projects to the single CODIGOPEDIDOIFOOD column, so no full entities are
        /// loaded. The rows are untracked, and the list is empty when codPedido has no match or
        /// holds several codes when many rows share it.
        /// </summary>
        public IEnumerable<string> ListarCodigoPorPedido(int codPedido)
        {
            Expression<Func<IFOODPEDIDO, bool>> by = r => (r.CODIGOPEDIDOCONSUMER == codPedido);

            return Db.IFOODPEDIDO
                .AsNoTracking()
                .Where(by)
                .OrderBy(r=>r.CODIGOPEDIDOCONSUMER)
                .Select(r => r.CODIGOPEDIDOIFOOD)
                .ToList();
        }
    }
}
