/*
 * Repository for AGENDA entities keyed by a short CODIGO, built on the generic EF CRUD base. It
 * only supplies a zero-key NewCondition and the key predicate.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class AgendaRepository : EFCrudRepository<AGENDA, short, ConsumerContext>, IAgendaRepository
    {
        public AgendaRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        /// <summary>
        /// Returned as an expression tree, so the LINQ provider can translate the key match into
        /// SQL.
        /// </summary>
        protected override Expression<Func<AGENDA, bool>> GetExpression(short id)
        {
            return r => r.CODIGO == id;
        }
    }
}
