/*
 * Repository for CRMCLIENTE with an int key, built on EFCrudRepository over ConsumerContext; it
 * adds only the key predicate.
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
    public class CrmClienteRepository
        : EFCrudRepository<CRMCLIENTE, int, ConsumerContext>, ICrmClienteRepository
    {
        public CrmClienteRepository(ConsumerContext context)
            : base(context) { }

        protected override System.Linq.Expressions.Expression<Func<CRMCLIENTE, bool>> GetExpression(int id)
        {
            // Key lookup predicate: matches the single row whose CODIGO equals id.
            return r => r.CODIGO == id;
        }
    }
}
