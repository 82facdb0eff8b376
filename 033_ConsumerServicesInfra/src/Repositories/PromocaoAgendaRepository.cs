/*
 * Handles PROMOCAOAGENDA records and finds the entry for one promotion on one weekday that has not
 * been soft-deleted.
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
    public class PromocaoAgendaRepository : EFCrudRepository<PROMOCAOAGENDA, int, ConsumerContext>, IPromocaoAgendaRepository
    {
        public PromocaoAgendaRepository(ConsumerContext context) : base(context)
        {
            // Base-class predicate that is true for records whose CODIGO is still 0.
            NewCondition = r => r.CODIGO == 0;
        }
        #region Metodos

        protected override Expression<Func<PROMOCAOAGENDA, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        public PROMOCAOAGENDA SelecionarPorDia(int codPromocao, int diaSemana)
        {
            Expression<Func<PROMOCAOAGENDA, bool>> by =
                r => r.CODIGOPROMOCAO == codPromocao && r.DIASEMANA == diaSemana && r.DATADELETE == null;
            // The query is tracked and has no ordering, and it skips rows that have DATADELETE
            // set. It returns null when the promotion has no entry for that day.
            return Db.PROMOCAOAGENDA.Where(by).FirstOrDefault();
        }
        #endregion Metodos
    }
}
