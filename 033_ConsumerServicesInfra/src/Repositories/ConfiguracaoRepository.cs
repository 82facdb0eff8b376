/*
 * Gives CRUD access to CONFIGURACAO rows keyed by their PARAMETRO string, and adds a read-only
 * lookup by that same parameter.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class ConfiguracaoRepository :
       EFCrudRepository<CONFIGURACAO, string, ConsumerContext>, IConfiguracaoRepository
    {
        public ConfiguracaoRepository(ConsumerContext context) : base(context)
        {
        }
        #region Metodos

        /// <summary>
        /// Tells the base CRUD repository to match a record by PARAMETRO for a given string id.
        /// </summary>
        protected override Expression<Func<CONFIGURACAO, bool>> GetExpression(string id)
        {
            return r => r.PARAMETRO == id;
        }

        public CONFIGURACAO SelecionarConfiguracao(string parametro)
        {
            // The query is untracked, so the context does not watch the result. It returns null
            // when no row has this parameter.
            return (dbSet.AsNoTracking()).Where(r => r.PARAMETRO == parametro).FirstOrDefault();
        }

        #endregion Metodos
    }
}
