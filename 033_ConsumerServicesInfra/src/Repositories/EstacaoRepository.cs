/*
 * Repository for ESTACAO with a short key, built on EFCrudRepository over ConsumerContext; it adds
 * only the key predicate.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using Consumer.Services.Infra.Repositories;
using CALVONO.Consumer.Data.Context;
using System;
using System.Data.Entity;
using System.Linq.Dynamic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class EstacaoRepository
        : EFCrudRepository<ESTACAO, short, ConsumerContext>, IEstacaoRepository
    {
        public EstacaoRepository(ConsumerContext context)
            : base(context) { }

        protected override System.Linq.Expressions.Expression<Func<ESTACAO, bool>> GetExpression(short id)
        {
            // Key lookup predicate: id 2 matches only the row whose CODIGO is 2.
            return r => r.CODIGO == id;
        }
    }
}
