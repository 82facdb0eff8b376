/*
 * Repository for CANALENVIO rows with a short key, built on EFCrudRepository over ConsumerContext;
 * it adds only the key predicate.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq.Dynamic;

namespace Consumer.Services.Infra.Repositories
{
    public class CanalEnvioRepository
        : EFCrudRepository<CANALENVIO, short, ConsumerContext>, ICanalEnvioRepository
    {
        public CanalEnvioRepository(ConsumerContext context)
            : base(context) { }

        /// <summary>
        /// Key lookup predicate handed to the base class: id 3 matches the single row whose CODIGO
        /// is 3.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<CANALENVIO, bool>> GetExpression(short id)
        {
            return r => r.CODIGO == id;
        }
    }
}
