using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood.Models.Handshake;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// Accepting, rejecting, proposing and getting evidence for safe-delivery disputes; these calls
    /// take no merchant id, only the token and the dispute or order.
    /// </summary>
    public interface IHandshakeIfoodService
    {
        /// <summary>
        /// Aceita uma disputa do tipo Handshake. Apenas as seguintes disputas podem ser aceitas: 
        /// HANDSHAKE, HANDSHAKE_OFFER, HANDSHAKE_EXTENDED, HANDSHAKE_SCHEDULING, HANDSHAKE_SCHEDULING_PICKUP, 
        /// HANDSHAKE_DELIVERY_PROBLEM, HANDSHAKE_DELIVERY_PROBLEM_OFFER, HANDSHAKE_DELIVERY_PROBLEM_EXTENDED. 
        /// As disputas do tipo HANDSHAKE_OFFER serão aceitas com uma oferta de 100%. 
        /// E as do tipo HANDSHAKE_DELIVERY_PROBLEM_OFFER serão aceitas com uma oferta de 10%.
        /// https://developer.ifood.com.br/pt-BR/docs/merchant-partners/logistica/entrega-segura/aceitar-disputa-via-post/
        /// </summary>
        /// <param name="token"></param>
        /// <param name="disputeId">ID da disputa gerada a partir do evento ocorrido. A listagem de eventos pode ser consultada na API de eventos</param>
        /// <returns></returns>
        Task<SendResult> RequestToAacceptaDispute(string token, string disputeId);

        /// <summary>
        /// Rejeita uma disputa do tipo Handshake (S2) ou Handshake Cancellation (S3)
        /// https://developer.ifood.com.br/pt-BR/docs/merchant-partners/logistica/entrega-segura/rejeitar-disputa-post/
        /// </summary>
        /// <param name="token"></param>
        /// <param name="disputeId">ID da disputa gerada a partir do evento ocorrido. A listagem de eventos pode ser consultada na API de eventos: https://developer.ifood.com.br/pt-BR/docs/feeds/pedidos/overview</param>
        /// <param name="handshakePlatformRejectRequest"></param>
        /// <returns></returns>
        Task<SendResult> RejectaHandshakeDispute(string token, string disputeId, HandshakePlatformRejectRequest handshakePlatformRejectRequest);

        /// <summary>
        /// Envia uma alternativa para a disputa. Apenas alternativas do tipo chave-texto ou chave-texto-imagem podem ser enviadas desta forma
        /// https://developer.ifood.com.br/pt-BR/docs/merchant-partners/logistica/entrega-segura/gerar-proposta-post/
        /// </summary>
        /// <param name="token"></param>
        /// <param name="disputeId">Identificador da disputa</param>
        /// <param name="alternativeId">Identificador da alternativa</param>
        /// <param name="handshakePlatformAlternativeRequest"></param>
        /// <returns></returns>
        Task<SendResult> RequestToSendaProposal(string token, string disputeId, string alternativeId, HandshakePlatformAlternativeRequest handshakePlatformAlternativeRequest);

        /// <summary>
        /// Retorna a URL temporária de uma imagem (prova) anexada a uma disputa (ex:S35). 
        /// https://developer.ifood.com.br/pt-BR/docs/api-reference/logistica/entrega-segura/obter-imagem-de-prova-da-disputa
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId">Identificador do pedido na plataforma. Ex.: 255c15d0-e38e-4598-a3d6-046ebc923f4d</param>
        /// <param name="imageId">Identificador da imagem da prova. Ex.: bdb564d9-3bf7-4b73-9aeb-6df15a1a9394</param>
        /// <param name="mediaType">Tipo de mídia. Valor fixo: IMAGE</param>
        /// <param name="url"></param>
        /// <returns></returns>
        Task<SendResult> GetImageEvidence(string token, string orderId, string imageId, string mediaType, string url);

        /// <summary>
        /// Retorna a URL temporária de uma imagem (prova) anexada a uma disputa (ex:S35). 
        /// https://developer.ifood.com.br/pt-BR/docs/api-reference/logistica/entrega-segura/obter-imagem-de-prova-da-disputa
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId">Identificador do pedido na plataforma. Ex.: 255c15d0-e38e-4598-a3d6-046ebc923f4d</param>
        /// <param name="imageId">Identificador da imagem da prova. Ex.: bdb564d9-3bf7-4b73-9aeb-6df15a1a9394</param>
        /// <param name="mediaType">Tipo de mídia. Valor fixo: IMAGE</param>
        /// <param name="url"></param>
        /// <returns></returns>
        Task<byte[]> GetImageEvidenceAsByte(string token, string orderId, string imageId, string mediaType, string url);
    }
}
