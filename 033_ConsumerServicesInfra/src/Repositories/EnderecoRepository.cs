/*
 * Gives CRUD access to ENDERECO rows keyed by CODIGO, plus a sorted, untracked list of one
 * contact's addresses.
 */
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
    public class EnderecoRepository : EFCrudRepository<ENDERECO, Int32, ConsumerContext>, IEnderecoRepository
    {
        public EnderecoRepository(ConsumerContext context) : base(context)
        {
            NewCondition = r => r.CODIGO == 0;
        }

        protected override Expression<Func<ENDERECO, bool>> GetExpression(Int32 id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Applies no DATADELETE filter, so deleted addresses are included. PRINCIPAL sorts
        /// ascending, so with a bool false rows come before the principal address, and ties are
        /// ordered by LOGRADOURO.
        /// </summary>
        public IEnumerable<ENDERECO> Listar(int codContato)
        {
            Expression<Func<ENDERECO, Boolean>> sc;

            sc = r => r.CODIGOCONTATO == codContato;

            var query = dbSet.AsNoTracking().Where(sc).OrderBy(r => r.PRINCIPAL).ThenBy(r => r.LOGRADOURO);

            return query.ToList();
        }
    }
}
