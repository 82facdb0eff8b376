/*
 * Gives ETIQUETAS rows CRUD access through the shared EF base over ConsumerContext, with the int
 * CODIGO column as the key in both predicates it hands the base.
 */
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class EtiquetaRepository : EFCrudRepository<ETIQUETAS, int, ConsumerContext>, IEtiquetaRepository
    {
        public EtiquetaRepository(ConsumerContext context)
            : base(context)
        {
            NewCondition = (r => (r.CODIGO == 0));
        }

        protected override Expression<Func<ETIQUETAS, Boolean>> GetExpression(int id)
        {
            // It is returned as an expression tree so the EF provider can turn it into a SQL
            // filter on CODIGO.
            return r => (r.CODIGO == id);
        }
    }
}
