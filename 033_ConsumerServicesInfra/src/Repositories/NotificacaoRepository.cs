/*
 * Gives CRUD access to NOTIFICACAO records keyed by integer CODIGO. Unlike most sibling
 * repositories, it sets no NewCondition.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class NotificacaoRepository :
        EFCrudRepository<NOTIFICACAO, int, ConsumerContext>, INotificacaoRepository
    {
        public NotificacaoRepository(ConsumerContext context) : base(context)
        {
        }
        #region Metodos

        protected override Expression<Func<NOTIFICACAO, bool>> GetExpression(int id)
        {
            // Key predicate for the base class: a given int id matches CODIGO.
            return r => r.CODIGO == id;
        }

        #endregion Metodos
    }
}
