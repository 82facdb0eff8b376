/*
 * Repository for CONFIGESTACAO with an int key. Besides the key predicate, it reads one
 * configuration value by station, group and parameter.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Dynamic;

namespace Consumer.Services.Infra.Repositories
{
    public class ConfigEstacaoRepository
        : EFCrudRepository<CONFIGESTACAO, int, ConsumerContext>, IConfigEstacaoRepository
    {
        public ConfigEstacaoRepository(ConsumerContext context)
            : base(context) { }

        protected override System.Linq.Expressions.Expression<Func<CONFIGESTACAO, bool>> GetExpression(int id)
        {
            // Key lookup predicate: matches the row whose CODIGO equals id.
            return r => r.CODIGO == id;
        }

        public CONFIGESTACAO Selecionar(short codEstacao, string grupo, string parametro)
        {
            // The query runs untracked via AsNoTracking, so edits to the returned entity are not
            // saved unless it is attached again. It yields the first match, or null.
            return ((DbQuery<CONFIGESTACAO>)dbSet).AsNoTracking().Where(r => r.CODIGOESTACAO == codEstacao && r.GRUPO == grupo && r.PARAMETRO == parametro).FirstOrDefault();
        }
    }
}
