/*
 * Gives FILAMENSAGEM rows CRUD access through the shared EF base over ConsumerContext; unlike the
 * int-keyed repositories beside it, its key is the string ID column.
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
    public class FilaMensagemRepository : EFCrudRepository<FILAMENSAGEM, string, ConsumerContext>, IFilaMensagemRepository
    {
        public FilaMensagemRepository(ConsumerContext context)
            : base(context)
        {
            // A null ID, not 0, marks the rows this predicate picks out for the base class.
            NewCondition = (r => (r.ID == null));
        }

        protected override Expression<Func<FILAMENSAGEM, Boolean>> GetExpression(string id)
        {
            return r => (r.ID == id);
        }
    }
}
