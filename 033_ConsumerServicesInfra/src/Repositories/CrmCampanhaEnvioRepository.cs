/*
 * Repository for CRMCAMPANHAENVIO on the generic EF CRUD base, plus a count of sends per CRM
 * campaign. Unlike the CAMPANHA repositories, it sets no NewCondition.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class CrmCampanhaEnvioRepository : EFCrudRepository<CRMCAMPANHAENVIO, int, ConsumerContext>, ICrmCampanhaEnvioRepository
    {

        public CrmCampanhaEnvioRepository(ConsumerContext context) : base(context) { }

        protected override Expression<Func<CRMCAMPANHAENVIO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Counts every row for the campaign in the database. There is no DATADELETE filter, and
        /// the result is 0 when none exist.
        /// </summary>
        public int ContarEnviado(int codCampanha)
        {
            return Db.CRMCAMPANHAENVIO
                     .Where(r => r.CODIGOCRMCAMPANHA == codCampanha)
                     .Count();
        }
    }
}
