/*
 * Reads the DELIVERY rows attached to orders. Rows are keyed by CODIGOPEDIDO, so each lookup is by
 * order code. The checks run as untracked Any queries and return false when the order has no
 * delivery row.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class DeliveryRepository : EFCrudRepository<DELIVERY, Int32, ConsumerContext>, IDeliveryRepository
    {
        public DeliveryRepository(ConsumerContext context) : base(context)
        {
            // A CODIGOPEDIDO of 0 satisfies NewCondition.
            NewCondition = r => r.CODIGOPEDIDO == 0;
        }

        protected override Expression<Func<DELIVERY, bool>> GetExpression(Int32 id)
        {
            return r => r.CODIGOPEDIDO == id;
        }

        /// <summary>
        /// Gives an untracked read of the order's delivery row. Returns null if the row is absent.
        /// </summary>
        public DELIVERY Selecionar(Int32 codPedido)
        {
            Expression<Func<DELIVERY, Boolean>> sc;
            sc = r => r.CODIGOPEDIDO == codPedido;

            return Db.DELIVERY.AsNoTracking().Where(sc).FirstOrDefault();
        }

        public Boolean VerificarDeliveryEntrega(Int32 codPedido)
        {
            // Only rows with delivery type code 1 make the check true.
            var tipoentrega = 1;

            Expression<Func<DELIVERY, Boolean>> sc;
            sc = r => r.CODIGOPEDIDO == codPedido && r.CODIGOTIPOENTREGA == tipoentrega;

            return Db.DELIVERY.AsNoTracking().Where(sc).Any();
        }

        /// <summary>
        /// True when the order's delivery row has a non-null IDENTIFICADORAPP.
        /// </summary>
        public Boolean VerificarIdAppEntregador(Int32 codPedido)
        {
            Expression<Func<DELIVERY, Boolean>> sc;
            sc = r => r.CODIGOPEDIDO == codPedido && r.IDENTIFICADORAPP != null;

            return Db.DELIVERY.AsNoTracking().Where(sc).Any();
        }
    }
}
