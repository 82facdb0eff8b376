/*
 * Gives CRUD access to CUPOMAGENDA rows through the generic EF repository, keyed by CODIGO. Rows
 * with a CODIGO of 0 satisfy NewCondition.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class CupomAgendaRepository : EFCrudRepository<CUPOMAGENDA, Int32, ConsumerContext>, ICupomAgendaRepository
    {
        public CupomAgendaRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        /// <summary>
        /// Key predicate the base CRUD operations use to find a row by id.
        /// </summary>
        protected override Expression<Func<CUPOMAGENDA, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }
    }
}
