/*
 * Gives HISTORICOBACKUP rows CRUD access through the shared EF base, keyed on int CODIGO, and adds
 * one query that fetches the row with the highest CODIGO.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class HistoricoBackupRepository : EFCrudRepository<HISTORICOBACKUP, int, ConsumerContext>, IHistoricoBackupRepository
    {
        public HistoricoBackupRepository(ConsumerContext context)
            : base(context)
        {
            NewCondition = (r => (r.CODIGO == 0));
        }

        protected override Expression<Func<HISTORICOBACKUP, Boolean>> GetExpression(int id)
        {
            return r => (r.CODIGO == id);
        }

        /// <summary>
        /// Sorts by CODIGO descending and takes the first row, so codes 3, 7 and 5 yield the row
        /// with 7; an empty table gives null from FirstOrDefault.
        /// </summary>
        public HISTORICOBACKUP SelecionarUltimo()
        {
            var query = Db.HISTORICOBACKUP.OrderByDescending(r => r.CODIGO);

            if (query == null)
                return null;

            return query.FirstOrDefault();
        }
    }
}
