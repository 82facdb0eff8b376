/*
 * Gives IFOODPEDIDOEVENTO rows CRUD access through the shared EF base, keyed on the string
 * CODIGOPEDIDOIFOOD, and adds a read that lists the events sharing one CORRELATIONID.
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
    public class IFoodPedidoEventoRepository : EFCrudRepository<IFOODPEDIDOEVENTO, string, ConsumerContext>, IIFoodPedidoEventoRepository
    {
        public IFoodPedidoEventoRepository(ConsumerContext context)
            : base(context)
        {
            NewCondition = (r => (r.CODIGOPEDIDOIFOOD == ""));
        }

        protected override Expression<Func<IFOODPEDIDOEVENTO, Boolean>> GetExpression(string id)
        {
            return r => (r.CODIGOPEDIDOIFOOD == id);
        }

        /// <summary>
        /// Returns rows whose CORRELATIONID equals referencia, oldest CREATEDAT first. AsNoTracking
        /// keeps the context from tracking or saving changes to them, and ToList runs the query
        /// before returning, which gives an empty list when nothing matches.
        /// </summary>
        public IEnumerable<IFOODPEDIDOEVENTO> Listar(string referencia)
        {
            Expression<Func<IFOODPEDIDOEVENTO, bool>> by = r => (r.CORRELATIONID == referencia);

            return Db.IFOODPEDIDOEVENTO
                .AsNoTracking()
                .Where(by)
                .OrderBy(r=>r.CREATEDAT)
                .ToList();
        }
    }
}
