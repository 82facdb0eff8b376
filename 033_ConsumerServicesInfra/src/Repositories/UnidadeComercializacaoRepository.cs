/*
 * Binds UNIDADECOMERCIALIZACAO to the generic EF CRUD base with a short key. It adds a lookup by
 * SIGLA.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class UnidadeComercializacaoRepository : EFCrudRepository<UNIDADECOMERCIALIZACAO, short, ConsumerContext>, IUnidadeComercializacaoRepository
    {
        public UnidadeComercializacaoRepository(ConsumerContext context) : base(context)
        {          
            NewCondition = r => r.CODIGO == 0;
        }

        protected override System.Linq.Expressions.Expression<System.Func<UNIDADECOMERCIALIZACAO, bool>> GetExpression(short id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Lowercases the input and returns the first unit whose SIGLA equals it, or null when none
        /// does. A null sigla throws NullReferenceException at ToLower before any query runs. With
        /// "KG", the query compares SIGLA to "kg".
        /// </summary>
        public UNIDADECOMERCIALIZACAO SelecionarSigla(string sigla)
        {
            sigla = sigla.ToLower();
            System.Linq.Expressions.Expression<Func<UNIDADECOMERCIALIZACAO, bool>> exp = r => r.SIGLA == sigla;
            return this.dbSet.Where(exp)
                .FirstOrDefault();
        }
    }
}
