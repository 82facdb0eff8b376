/*
 * Binds WIZARDPERGUNTAS to the generic EF CRUD base, keyed by int CODIGO. It adds nothing beyond
 * the key predicate and the zero-code condition.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class WizardPerguntaRepository : EFCrudRepository<WIZARDPERGUNTAS, int, ConsumerContext>, IWizardPerguntaRepository
    {
        public WizardPerguntaRepository(ConsumerContext context) : base(context)
        {          
            // An entity whose CODIGO is still 0 satisfies this condition.
            NewCondition = r => r.CODIGO == 0;
        }

        /// <summary>
        /// Matches rows whose CODIGO equals id; id 2 gives r.CODIGO == 2.
        /// </summary>
        protected override System.Linq.Expressions.Expression<System.Func<WIZARDPERGUNTAS, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }
    }
}
