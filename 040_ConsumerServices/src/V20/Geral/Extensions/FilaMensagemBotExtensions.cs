/*
 * Queues bot notification messages for an order. Each method serializes a model to JSON into a
 * NovaMensagemDto under a bot queue option with the NotificacaoBot tag, then inserts it through
 * IFilaMensagemService. Any exception is logged and returned as an ExecutionResponse.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.Utils.Extensions.Logging;
using Newtonsoft.Json;
using System;


namespace Consumer.Services.V20.Geral.Extensions
{
    public static class FilaMensagemBotExtensions
    {
        /// <summary>
        /// Queues a confirmation carrying the order code and the given Guid under the Confirmacao
        /// option.
        /// </summary>
        public static IExecutionResponse InserirBotConfirmacao(this IFilaMensagemService self, int codPedido, Guid meldaNiaGuid)
        {
            try
            {
                var model = new FilaPedidoConfirmacao(codPedido, meldaNiaGuid);
                var msgDto = new NovaMensagemDto(OpcoesFilaBot.Confirmacao, FilaTags.NotificacaoBot);
                msgDto.Mensagem = JsonConvert.SerializeObject(model);

                return self.InserirMensagem(msgDto);
            }
            catch (Exception ex)
            {
                self?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Queues the order code with the given status text under AlteracaoStatus. The status is
        /// passed through as given and is not checked against any set of letters.
        /// </summary>
        public static IExecutionResponse InserirBotStatus(this IFilaMensagemService self, int codPedido, string status)
        {
            try
            {
                var model = new FilaPedidoStatus(codPedido, status);
                var msgDto = new NovaMensagemDto(OpcoesFilaBot.AlteracaoStatus, FilaTags.NotificacaoBot);
                msgDto.Mensagem = JsonConvert.SerializeObject(model);

                return self.InserirMensagem(msgDto);
            }
            catch (Exception ex)
            {
                self?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }
    }
}
