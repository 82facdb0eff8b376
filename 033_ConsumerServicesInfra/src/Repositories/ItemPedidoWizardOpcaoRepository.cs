/*
 * Gives ITEMPEDIDOWIZARDOPCAO rows CRUD access through the shared EF base, and both predicates key
 * on CODIGOITEMPEDIDO rather than a CODIGO column.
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
	public class ItemPedidoWizardOpcaoRepository : EFCrudRepository<ITEMPEDIDOWIZARDOPCAO, int, ConsumerContext>, IItemPedidoWizardOpcaoRepository
	{
		public ItemPedidoWizardOpcaoRepository(ConsumerContext context)
			: base(context)
		{
            NewCondition = (r => (r.CODIGOITEMPEDIDO == 0));
		}

		protected override Expression<Func<ITEMPEDIDOWIZARDOPCAO, Boolean>> GetExpression(int id)
		{
			// An id passed to the base's lookups is compared with CODIGOITEMPEDIDO, so it must be
			// an item code.
			return r => (r.CODIGOITEMPEDIDO == id);
		}
	}
}
