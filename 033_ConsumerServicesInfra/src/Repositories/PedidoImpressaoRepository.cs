/*
 * Entity Framework CRUD repository for PEDIDOIMPRESSAO print records, keyed by their own CODIGO.
 * ListarPedido builds a filter for one order and optionally narrows it to authorized prints. It
 * then reads the matching rows untracked, in CODIGO order.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Repositories;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels;
using System;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace Consumer.Services.Infra.Repositories
{
    public class PedidoImpressaoRepository : EFCrudRepository<PEDIDOIMPRESSAO, int, ConsumerContext>, IPedidoImpressaoRepository
    {
        public PedidoImpressaoRepository(ConsumerContext context) : base(context)
        {
            this.NewCondition = r => r.CODIGO == 0;
        }

        protected override Expression<Func<PEDIDOIMPRESSAO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        public IEnumerable<PEDIDOIMPRESSAO> ListarPedido(int codPedido, bool apenasPendentes)
        {
            
            Expression<Func<PEDIDOIMPRESSAO, bool>> db = r => (r.CODIGOPEDIDO == codPedido);
            if (apenasPendentes)
            {
                // And comes from CALVONO.Common.Extensions and joins the two filters. The enum is
                // cast to short to match the column's type.
                db = db.And(r => r.CODIGOSITUACAOIMPRESSAO == (short)SituacoesImpressao.Autorizado);
            }

            // AsNoTracking means the context does not track the returned entities, so edits to
            // them are not picked up by a later save. Rows come back in ascending CODIGO order.
            return this.Db.PEDIDOIMPRESSAO.AsNoTracking()
                .Where(db).OrderBy(r => r.CODIGO).ToList();
        }
    }
}
