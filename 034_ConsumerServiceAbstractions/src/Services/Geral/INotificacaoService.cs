/*
 * Notification contract that also requires ILoggable: insert, mark as read by code with a
 * LeituraNotificacaoParam, delete by code, and search by a short station code.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;
 
namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface INotificacaoService : ILoggable
    {
        IExecutionResponse Inserir(NovaNotificacaoInfo dto);
        IExecutionResponse MarcarComoLida(int codNotificacao, LeituraNotificacaoParam param);
        IExecutionResponse Excluir(int codigo);
        ListResponse<NotificacaoInfo> Pesquisar(short codEstacao);
    }
}
