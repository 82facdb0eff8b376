/*
 * Gives CRUD access to CONFIGURACAOTEXTO rows keyed by the integer CODIGO, while the extra lookup
 * searches by the PARAMETRO text instead.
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
    public class ConfiguracaoTextoRepository :
    EFCrudRepository<CONFIGURACAOTEXTO, int, ConsumerContext>, IConfiguracaoTextoRepository
    {
        public ConfiguracaoTextoRepository(ConsumerContext context) : base(context)
        {
        }
        #region Metodos

        /// <summary>
        /// Key predicate for the base repository: an int id matches CODIGO.
        /// </summary>
        protected override Expression<Func<CONFIGURACAOTEXTO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        public CONFIGURACAOTEXTO SelecionarParametro(string parametro)
        {
            // Returns the first untracked row whose PARAMETRO equals the argument, or null. There
            // is no ordering, so which of several matches comes back is not fixed here.
            return (dbSet.AsNoTracking()).Where(r => r.PARAMETRO == parametro).FirstOrDefault();
        }

        #endregion Metodos
    }
}
