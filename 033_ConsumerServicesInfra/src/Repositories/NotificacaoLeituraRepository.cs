/*
 * Repository for NOTIFICACAOLEITURA with an int key. Besides the key predicate, it returns the
 * codes of every read record of one notification.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;

namespace Consumer.Services.Infra.Repositories
{
    public class NotificacaoLeituraRepository
        : EFCrudRepository<NOTIFICACAOLEITURA, int, ConsumerContext>, INotificacaoLeituraRepository
    {
        public NotificacaoLeituraRepository(ConsumerContext context)
            : base(context) { }

        protected override System.Linq.Expressions.Expression<Func<NOTIFICACAOLEITURA, bool>> GetExpression(int id)
        {
            // Key lookup predicate: matches the row whose CODIGO equals id.
            return r => r.CODIGO == id;
        }

        public IEnumerable<int> ListarCodigosPorNotificacao(int codNotificacao)
        {
            // The query runs untracked and projects only CODIGO, so no entities are loaded. It
            // returns a list in database order, which is empty when the notification has no reads.
            return Db.NOTIFICACAOLEITURA
                .AsNoTracking()
                .Where(r => r.CODIGONOTIFICACAO == codNotificacao)
                .Select(r => r.CODIGO)
                .ToList();
        }
    }
}
