/*
 * Counts campaign-client rows (CRMCAMPANHACLIENTE) for one campaign, always excluding rows with
 * EXCLUIDOEM set. The send state splits the remaining rows into two disjoint groups, so Contar
 * equals ContarEnviar plus ContarEnviado. For example, 10 live rows with 3 sent give 7 and 3.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;

namespace Consumer.Services.Infra.Repositories
{
    public class CrmCampanhaClienteRepository
        : EFCrudRepository<CRMCAMPANHACLIENTE, int, ConsumerContext>, ICrmCampanhaClienteRepository
    {
        public CrmCampanhaClienteRepository(ConsumerContext context)
            : base(context) { }

        protected override System.Linq.Expressions.Expression<Func<CRMCAMPANHACLIENTE, bool>> GetExpression(int id)
        {
            // Key lookup predicate: matches the row whose CODIGO equals id.
            return r => r.CODIGO == id;
        }

        public int Contar(int codCampanha)
        {
            // Every non-deleted row of the campaign, sent or not; 0 when there are none.
            return Db.CRMCAMPANHACLIENTE.Where(r => r.CODIGOCRMCAMPANHA == codCampanha && r.EXCLUIDOEM == null).Count();
        }

        public int ContarEnviar(int codCampanha)
        {
            // Rows still waiting to be sent, where ENVIADOEM is null.
            return Db.CRMCAMPANHACLIENTE.Where(r => r.CODIGOCRMCAMPANHA == codCampanha && r.EXCLUIDOEM == null && r.ENVIADOEM == null).Count();
        }

        public int ContarEnviado(int codCampanha)
        {
            // Rows already sent, where ENVIADOEM has a value.
            return Db.CRMCAMPANHACLIENTE.Where(r => r.CODIGOCRMCAMPANHA == codCampanha && r.EXCLUIDOEM == null && r.ENVIADOEM != null).Count();
        }
    }


}
