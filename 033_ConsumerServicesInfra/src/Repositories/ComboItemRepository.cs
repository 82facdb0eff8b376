/*
 * Repository for COMBOITEM with an int key, built on EFCrudRepository. Besides the key predicate,
 * it lists the items that make up a combo product.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class ComboItemRepository
        : EFCrudRepository<COMBOITEM, int, ConsumerContext>, IComboItemRepository
    {
        public ComboItemRepository(ConsumerContext context)
            : base(context) { }

        protected override System.Linq.Expressions.Expression<Func<COMBOITEM, bool>> GetExpression(int id)
        {
            // Key lookup predicate: matches the row whose CODIGO equals id.
            return r => r.CODIGO == id;
        }

        public IEnumerable<COMBOITEM> ListarItensCombo(int codProdutoDetalheCombo)
        {
            // Items whose CODIGOPRODUTODETALHE is the combo's product detail and that are not
            // soft-deleted. The list comes back ordered by CODIGO and is empty when the combo has
            // no live items.
            Expression<Func<COMBOITEM, bool>> e = r => r.CODIGOPRODUTODETALHE == codProdutoDetalheCombo
                    && r.DATADELETE == null;

            return Db.COMBOITEM
                .Where(e).
                OrderBy(r => r.CODIGO).
                ToList();
        }
    }
}
