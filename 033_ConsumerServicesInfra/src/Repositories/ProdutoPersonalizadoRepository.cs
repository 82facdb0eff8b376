/*
 * Repository for PRODUTOPERSONALIZADO rows keyed by CODIGO, with a single query that lists
 * non-deleted products that have usable sizes. Its flag picks between two size rules, and results
 * are sorted by DESCRICAO.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

#endregion

namespace Consumer.Services.Infra.Repositories
{
    public class ProdutoPersonalizadoRepository : CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud.EFCrudRepository<
            PRODUTOPERSONALIZADO, int, ConsumerContext>,
        IProdutoPersonalizadoRepository
    {
        public ProdutoPersonalizadoRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        protected override System.Linq.Expressions.Expression<Func<PRODUTOPERSONALIZADO, bool>> GetExpression(
            int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// With false, a product needs at least one non-deleted size. With true, that size must
        /// also allow QTDMAXIMAPARTES above 1. A product whose only size allows 1 part is listed
        /// for false but not for true.
        /// </summary>
        public IEnumerable<PRODUTOPERSONALIZADO> ListarComTamanhoAtivo(bool somentePersonalizavel)
        {
            var filtro = (System.Linq.Expressions.Expression<Func<PRODUTOPERSONALIZADO, bool>>)(r =>
                r.DATADELETE == null);

            if (somentePersonalizavel == false)
                filtro = filtro.And(r => r.PRODUTOTAMANHO.Any(s => s.DATADELETE == null));
            else
                filtro = filtro.And(r =>
                    r.PRODUTOTAMANHO.Any(s => s.DATADELETE == null && s.QTDMAXIMAPARTES > 1));

            // The list is loaded before returning, sorted alphabetically by DESCRICAO.
            return Db.PRODUTOPERSONALIZADO.Where(filtro).OrderBy(r => r.DESCRICAO).ToList();
        }
    }
}
