/*
 * CRUD repository for `AGENDADIA` rows keyed by the integer `CODIGO`, with queries that return a
 * schedule's active time slots in order.
 */
using System.Collections.Generic;
using System.Linq;

using Consumer.ServiceAbstractions.Repositories;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class AgendaDiaRepository : EFCrudRepository<AGENDADIA, int, ConsumerContext>, IAgendaDiaRepository
    {
        public AgendaDiaRepository(ConsumerContext context) : base(context)
        {
            // The base CRUD repository receives `CODIGO == 0` as its `NewCondition` predicate.
            NewCondition = r => r.CODIGO == 0;
        }

        protected override System.Linq.Expressions.Expression<System.Func<AGENDADIA, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        public IEnumerable<AGENDADIA> SelecionarPorAgenda(short codAgenda)
        {
            // Rows with `EXCLUIDOEM` set are left out. The query is deferred and runs when
            // enumerated, ordered by weekday and then start time.
            return Db.AGENDADIA.Where(r => r.CODIGOAGENDA == codAgenda && r.EXCLUIDOEM == null).OrderBy(s=> s.DIASEMANA).ThenBy(s => s.HORAINICIO);
        }

        public IEnumerable<AGENDADIA> SelecionarPorAgenda(short codAgenda, System.DayOfWeek diaSemana)
        {
            // The `DayOfWeek` enum values run from Sunday = 0 to Saturday = 6, so Monday is stored
            // as 1. The column must use the same numbering.
            short dia = (short)diaSemana;
            return Db.AGENDADIA.Where(r => r.CODIGOAGENDA == codAgenda && r.DIASEMANA == dia && r.EXCLUIDOEM == null).OrderBy(s => s.HORAINICIO);
        }

    }
}
