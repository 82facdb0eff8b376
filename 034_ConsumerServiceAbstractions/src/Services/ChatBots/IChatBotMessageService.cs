/*
 * Declares the service that turns queued order confirmations, order status updates and CRM
 * campaign entries into lists of MessageBotInfo. It also returns DadosMensagem for a client code.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm.Diversos;
using Consumer.ServiceAbstractions.Services.Crm.Filas;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using WindowsApp.Servicos.WhatsappBot.Models;

namespace Consumer.ServiceAbstractions.Services.ChatBots;

/// <summary>
/// Chatbot feature levels. The values 0, 1 and 2 are set explicitly, so stored numbers stay the
/// same if the members are reordered.
/// </summary>
public enum FuncionalidadesChatBot
{
    Completa = 0,
    Notificacoes = 1,
    Gpt = 2
}

public interface IChatBotMessageService
{
    ListResponse<MessageBotInfo> CriarMensagensConfirmacao(FilaPedidoConfirmacao mensagem);
    ListResponse<MessageBotInfo> CriarMensagensStatus(FilaPedidoStatus mensagem);
    ListResponse<MessageBotInfo> CriarMensagemCrmCampanha(InfoCrmMensagemCampanha mensagem);
    SingleResponse<DadosMensagem> RetornarDados(int codCliente);
}
