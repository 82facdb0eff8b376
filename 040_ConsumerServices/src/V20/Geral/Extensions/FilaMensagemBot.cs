/*
 * Turns JSON message content back into bot queue models with Json.NET. FilaPedidoConfirmacao and
 * FilaPedidoStatus are the same types FilaMensagemBotExtensions serializes when queueing.
 */
using Consumer.ServiceAbstractions.Services.Crm.Filas;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Newtonsoft.Json;

namespace Consumer.Services.V20.Geral.Extensions
{
    public static class FilaMensagemBot
    {
        /// <summary>
        /// Malformed JSON makes Json.NET throw rather than return null. A null conteudo throws
        /// ArgumentNullException.
        /// </summary>
        public static FilaPedidoConfirmacao CriarFilaPedidoConfirmacao(string conteudo)
        {
            return JsonConvert.DeserializeObject<FilaPedidoConfirmacao>(conteudo);
        }

        public static FilaPedidoStatus CriarFilaPedidoStatus(string conteudo)
        {
            return JsonConvert.DeserializeObject<FilaPedidoStatus>(conteudo);
        }

        public static InfoCrmMensagemCampanha CriarInfoCrmMensagemCampanha(string conteudo)
        {
            return JsonConvert.DeserializeObject<InfoCrmMensagemCampanha>(conteudo);
        }
    }
}
