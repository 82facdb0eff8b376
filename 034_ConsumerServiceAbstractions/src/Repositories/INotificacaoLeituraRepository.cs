/*
 * Int-keyed NOTIFICACAOLEITURA contract returning the int codes for one notification code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface INotificacaoLeituraRepository : ICrudRepository<NOTIFICACAOLEITURA, int>
    {
        IEnumerable<int> ListarCodigosPorNotificacao(int codNotificacao);
    }
}
