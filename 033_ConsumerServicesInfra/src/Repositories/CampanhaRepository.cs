/*
 * Repository for CAMPANHA with two read-only queries over campaigns that are not soft-deleted. One
 * checks whether any active campaign exists. The other lists campaign codes, either all of them or
 * only the active ones. Queries go through Db.CAMPANHA on the context, and ACTIVE means STATUS
 * equal to TextosFidelidade.CampanhaAtiva.
 */
using Consumer.ServiceAbstractions.Repositories;
using Consumer.ServiceAbstractions.Services.Promocoes;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class CampanhaRepository : EFCrudRepository<CAMPANHA, int, ConsumerContext>, ICampanhaRepository
    {

        #region construtor
        public CampanhaRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }
        #endregion

        #region metodos abstratos
        protected override Expression<Func<CAMPANHA, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }
        #endregion

        #region implementacao interface
        /// <summary>
        /// Any is evaluated in the database and stops at the first match, so no rows are loaded.
        /// </summary>
        public bool VerificarAtiva()
        {
            Expression<Func<CAMPANHA, bool>> condition = r => r.DATADELETE == null && r.STATUS == TextosFidelidade.CampanhaAtiva;
            return Db.CAMPANHA
                     .Any(condition);
        }

        public IEnumerable<int> ListarCodigo(bool apenasAtivos)
        {
            // The soft-delete filter always applies. The status filter is added to it only when
            // apenasAtivos is true.
            Expression<Func<CAMPANHA, bool>> condition = r => r.DATADELETE == null;
            if (apenasAtivos)
            {
                condition = condition.And(r => r.STATUS == TextosFidelidade.CampanhaAtiva);
            }

            // With apenasAtivos false, a deleted campaign is still excluded. An inactive,
            // non-deleted one is still included. Codes come back ascending.
            return Db.CAMPANHA
                     .AsNoTracking()
                     .Where(condition)
                     .OrderBy(r => r.CODIGO)
                     .Select(r => r.CODIGO)
                     .OrderBy(r => r)
                     .ToList();
        }
        #endregion
    }
}
