/*
 * Entity Framework CRUD repository for PEDIDOCARDAPIO rows, keyed by CODIGOPEDIDO. The
 * constructor's NewCondition and the GetExpression override both test that same column:
 * NewCondition checks for zero, and GetExpression checks for a given id.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Repositories;
using System;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class PedidoCardapioRepository : EFCrudRepository<PEDIDOCARDAPIO, int, ConsumerContext>, IPedidoCardapioRepository
    {
        public PedidoCardapioRepository(ConsumerContext context) : base(context)
        {
            this.NewCondition = r => r.CODIGOPEDIDO == 0;
        }

        protected override Expression<Func<PEDIDOCARDAPIO, bool>> GetExpression(int id)
        {
            // An id such as 42 becomes the filter CODIGOPEDIDO == 42, which Entity Framework
            // translates into SQL.
            return r => r.CODIGOPEDIDO == id;
        }
    }
}
