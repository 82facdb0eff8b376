/*
 * Entity Framework CRUD repository for WIZARD rows keyed by an int. It is built on the generic
 * EFCrudRepository over ConsumerContext and supplies that base with the two key expressions it
 * needs.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using System;
using System.Linq.Expressions;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;


namespace Consumer.Services.Infra.Repositories
{
    public class WizardRepository
        : EFCrudRepository<WIZARD, int, ConsumerContext>, IWizardRepository
    {
        public WizardRepository(ConsumerContext context)
            : base(context)
        {
            // The base class's NewCondition tests for a CODIGO equal to 0, so a WIZARD whose key
            // is still unset meets it.
            NewCondition = r => r.CODIGO == 0;
        }

        protected override Expression<Func<WIZARD, bool>> GetExpression(int id)
        {
            // Lookup by id compares against CODIGO, the same column that NewCondition tests.
            return r => r.CODIGO == id;
        }
    }
}
