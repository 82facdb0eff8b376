/*
 * Gives CRUD access to CONTASPAGAR records through the EF base repository, keyed by the integer
 * CODIGO.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class ContaPagarRepository :
        EFCrudRepository<CONTASPAGAR, int, ConsumerContext>, IContaPagarRepository
    {
        public ContaPagarRepository(ConsumerContext context) : base(context)
        {
            // Predicate handed to the base class that matches records whose CODIGO is 0.
            NewCondition = r => r.CODIGO == 0;
        }
        #region Metodos

        protected override Expression<Func<CONTASPAGAR, bool>> GetExpression(int id)
        {
            // An int id matches CODIGO.
            return r => r.CODIGO == id;
        }

        #endregion Metodos
    }
}
