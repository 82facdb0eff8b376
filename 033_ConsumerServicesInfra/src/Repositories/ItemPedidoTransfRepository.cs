/*
 * Gives ITEMPEDIDOTRANSF rows CRUD access through the shared EF base over ConsumerContext, with
 * int CODIGO as the key in both predicates.
 */
using System;
using System.Linq.Expressions;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
	public class ItemPedidoTransfRepository : EFCrudRepository<ITEMPEDIDOTRANSF, int, ConsumerContext>, IItemPedidoTransfRepository
	{
		public ItemPedidoTransfRepository(ConsumerContext context)
			: base(context)
		{
            NewCondition = (r => (r.CODIGO == 0));
		}

		protected override Expression<Func<ITEMPEDIDOTRANSF, Boolean>> GetExpression(int id)
		{
			// The base uses this lookup predicate for an id, and it is an expression tree that EF
			// can translate to SQL.
			return r => (r.CODIGO == id);
		}
	}
}
