/*
 * Entity Framework CRUD repository for PEDIDOGRUPOENTREGA rows, which link an order (CODIGOPEDIDO)
 * to a delivery group (CODIGOGRUPOENTREGA). It keys rows by CODIGOPEDIDO, as the pedido-cardápio
 * repository does. Two queries walk the link in each direction: from an order to its group, and
 * from a group to its orders.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Repositories;
using System;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace Consumer.Services.Infra.Repositories
{
    public class PedidoGrupoEntregaRepository : EFCrudRepository<PEDIDOGRUPOENTREGA, int, ConsumerContext>, IPedidoGrupoEntregaRepository
    {
        public PedidoGrupoEntregaRepository(ConsumerContext context) : base(context)
        {
            this.NewCondition = r => r.CODIGOPEDIDO == 0;
        }

        protected override Expression<Func<PEDIDOGRUPOENTREGA, bool>> GetExpression(int id)
        {
            return r => r.CODIGOPEDIDO == id;
        }

        public int? SelecionarCodigoGrupoEntrega(int codPedido)
        {
            // The query has no OrderBy, so if several rows share the order, the database picks
            // which group comes back. If no row matches, FirstOrDefault yields the default of the
            // projected column.
            return (from r in this.Db.PEDIDOGRUPOENTREGA.Where(r => r.CODIGOPEDIDO == codPedido)
                    select r.CODIGOGRUPOENTREGA).FirstOrDefault();
        }

        public IEnumerable<int> ListarCodigoPedido(int codGrupoEntrega)
        {
            // ToList runs the query at once, while the context is still usable. A group with no
            // orders gives an empty list, never null.
            return (from r in this.Db.PEDIDOGRUPOENTREGA.Where(r => r.CODIGOGRUPOENTREGA == codGrupoEntrega)
                    select r.CODIGOPEDIDO).ToList();
        }
    }
}
