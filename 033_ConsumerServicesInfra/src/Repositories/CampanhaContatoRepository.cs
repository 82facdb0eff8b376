/*
 * Entity Framework repository for contact-campaign links (CAMPANHACONTATO), keyed by the integer
 * CODIGO.
 */
using Consumer.ServiceAbstractions.Repositories;
using Consumer.ServiceAbstractions.Services.Promocoes;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class CampanhaContatoRepository : EFCrudRepository<CAMPANHACONTATO, int, ConsumerContext>, ICampanhaContatoRepository
    {
        public CampanhaContatoRepository(ConsumerContext context) : base(context)
        {
            // A record whose CODIGO is 0 counts as new.
            NewCondition = r => r.CODIGO == 0;
        }

        /// <summary>
        /// Predicate that matches one record by its CODIGO key.
        /// </summary>
        protected override Expression<Func<CAMPANHACONTATO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        #region implementacao interface

        /// <summary>
        /// Links of the contact that are not soft-deleted, to campaigns that are active and not
        /// soft-deleted, with the campaign loaded.
        /// </summary>
        public IEnumerable<CAMPANHACONTATO> ListarAtivas(int codContato)
        {
            // The campaign checks go through the CAMPANHA navigation, so Entity Framework turns
            // them into a join in the SQL query. Soft deletion is a non-null DATADELETE on either
            // the link or the campaign.
            Expression<Func<CAMPANHACONTATO, bool>> condition = r => r.CODIGOCONTATO == codContato && r.DATADELETE == null
                && r.CAMPANHA.DATADELETE == null && r.CAMPANHA.STATUS == TextosFidelidade.CampanhaAtiva;
            // AsNoTracking returns detached entities, so edits to them are not saved through this
            // context. Ordering by CODIGO keeps the list order stable, and ToList runs the query
            // before returning.
            return dbSet.AsNoTracking()
                        .Include(r => r.CAMPANHA)
                        .Where(condition)
                        .OrderBy(r => r.CODIGO)
                        .ToList();
        }

        #endregion
    }
}
