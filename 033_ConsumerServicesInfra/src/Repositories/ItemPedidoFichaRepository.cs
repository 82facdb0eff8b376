/*
 * Gives ITEMPEDIDOFICHA rows CRUD access through the shared EF base, keyed on int CODIGO, and adds
 * two reads by CODIGOITEMPEDIDO that eager-load each row's PRODUTODETALHE with Include.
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
	public class ItemPedidoFichaRepository : EFCrudRepository<ITEMPEDIDOFICHA, int, ConsumerContext>, IItemPedidoFichaRepository
	{
		public ItemPedidoFichaRepository(ConsumerContext context)
			: base(context)
		{
            NewCondition = (r => (r.CODIGO == 0));
		}

		protected override Expression<Func<ITEMPEDIDOFICHA, Boolean>> GetExpression(int id)
		{
			return r => (r.CODIGO == id);
		}

		/// <summary>
		/// Unlike ListarItem, this read leaves the row tracked by the context, so changes to it can
		/// be saved through that context; it returns null when no row has both codes.
		/// </summary>
		public ITEMPEDIDOFICHA SelecionarItemProduto(int codItemPedido, int codProdutoDetalhe)
		{
			Expression<Func<ITEMPEDIDOFICHA, bool>> by = r => (r.CODIGOITEMPEDIDO == codItemPedido && r.CODIGOPRODUTODETALHE == codProdutoDetalhe);

			return Db.ITEMPEDIDOFICHA
				.Include(r => r.PRODUTODETALHE)
				.Where(by)
				.FirstOrDefault();
		}

		/// <summary>
		/// An untracked read of every row for one item, each with PRODUTODETALHE loaded in the same
		/// query.
		/// </summary>
		public IEnumerable<ITEMPEDIDOFICHA> ListarItem(int codItemPedido)
		{
			Expression<Func<ITEMPEDIDOFICHA, bool>> by = r => (r.CODIGOITEMPEDIDO == codItemPedido);

			return Db.ITEMPEDIDOFICHA
				.AsNoTracking()
				.Include(r => r.PRODUTODETALHE)
				.Where(by)
				.ToList();
		}
	}
}
