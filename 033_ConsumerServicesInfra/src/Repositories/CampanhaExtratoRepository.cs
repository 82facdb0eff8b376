/*
 * Repository for CAMPANHAEXTRATO rows that adds soft-delete-aware queries to the generic EF CRUD
 * base. Every custom query skips rows with DATADELETE set. Results are filtered by the extract
 * code, the campaign contact, the order or the order item. Single-row lookups return null when
 * nothing matches, and list queries return an empty list.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class CampanhaExtratoRepository : EFCrudRepository<CAMPANHAEXTRATO, int, ConsumerContext>, ICampanhaExtratoRepository
    {
        public CampanhaExtratoRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        protected override Expression<Func<CAMPANHAEXTRATO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        #region implementacao interface

        /// <summary>
        /// Reads through dbSet without AsNoTracking, so the context tracks the entity it returns.
        /// </summary>
        public CAMPANHAEXTRATO Selecionar(int codigo)
        {
            Expression<Func<CAMPANHAEXTRATO, bool>> condition = r => r.CODIGO == codigo && r.DATADELETE == null;
            return dbSet.Where(condition).FirstOrDefault();
        }

        /// <summary>
        /// The highest CODIGO stands for the latest extract. The query is untracked, so changes to
        /// the result are not picked up by the context.
        /// </summary>
        public CAMPANHAEXTRATO SelecionarUltimoExtrato(int codCampanhaContato)
        {
            Expression<Func<CAMPANHAEXTRATO, bool>> condition = r => r.CODIGOCAMPANHACONTATO == codCampanhaContato && r.DATADELETE == null;
            return dbSet.AsNoTracking()
                        .Where(condition)
                        .OrderByDescending(r => r.CODIGO)
                        .FirstOrDefault();
        }

        /// <summary>
        /// Tracked and ordered by CODIGO ascending. ToList runs the query at once rather than
        /// deferring it.
        /// </summary>
        public IEnumerable<CAMPANHAEXTRATO> ListarPedido(int codPedido)
        {
            Expression<Func<CAMPANHAEXTRATO, bool>> condition = r => r.CODIGOPEDIDO == codPedido && r.DATADELETE == null;
            return dbSet.Where(condition)
                        .OrderBy(r => r.CODIGO)
                        .ToList();
        }



        /// <summary>
        /// Projects to CODIGO only, so no entities are loaded. The codes come back in ascending
        /// order, for example 3, 7, 12.
        /// </summary>
        public IEnumerable<int> ListarCodigoPorItemPedido(int codPedidoItem)
        {
            Expression<Func<CAMPANHAEXTRATO, bool>> condition = r => r.CODIGOITEMPEDIDO == codPedidoItem && r.DATADELETE == null;
            return dbSet.AsNoTracking()
                        .Where(condition)
                        .OrderBy(r => r.CODIGO)
                        .Select(r => r.CODIGO)
                        .OrderBy(r => r)
                        .ToList();
        }


        #endregion
    }
}
