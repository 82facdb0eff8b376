/*
 * Repository for CRMSEGMENTOCONFIG rows keyed by an int CODIGO, on the generic EF CRUD base. It
 * adds a lookup of all configuration rows for one CRM segment. No NewCondition is set.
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
    public class CrmSegmentoConfigRepository : EFCrudRepository<CRMSEGMENTOCONFIG, int, ConsumerContext>, ICrmSegmentoConfigRepository
    {

        public CrmSegmentoConfigRepository(ConsumerContext context) : base(context) { }

        protected override Expression<Func<CRMSEGMENTOCONFIG, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Returns a materialized, tracked list, or an empty one if the segment has no rows. The
        /// query has no ordering, so the row order is up to the database.
        /// </summary>
        public IEnumerable<CRMSEGMENTOCONFIG> SelecionarPorSegmento(short codSegmento)
        {
            return Db.CRMSEGMENTOCONFIG
                     .Where(r => r.CODIGOCRMSEGMENTO == codSegmento)
                     .ToList();
        }
    }
}
