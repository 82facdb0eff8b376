using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    /// <summary>
    /// Gives CRUD access to POS rows keyed by CODIGO, with CODIGO 0 satisfying NewCondition. It
    /// also lists the linked terminals.
    /// </summary>
    public class PosRepository : EFCrudRepository<POS, Int32, ConsumerContext>, IPosRepository
    {
        public PosRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        protected override Expression<Func<POS, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        public IEnumerable<POS> ListarVinculados()
        {
            Expression<Func<POS, Boolean>> sc;

            // Keeps terminals with CIENTEVINCULADOCNPJ equal to 1 that are not deleted. They are
            // returned untracked and sorted by NOME.
            sc = r => r.CIENTEVINCULADOCNPJ == 1 && r.DATADELETE == null;

            var query = dbSet.AsNoTracking().Where(sc).OrderBy(r => r.NOME);

            return query.ToList();
        }
    }
}
