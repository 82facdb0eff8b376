using System.Collections.Generic;
using System.Threading.Tasks;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models.Handshake;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Serviço para gerenciar negociações (Handshake) da plataforma OpenDelivery.
    /// </summary>
    public interface IIntegrationHandshakeService
    {
        /// <summary>
        /// Lista os eventos de handshake dispute de todas as lojas com status CONFIRMED e PLACED que ainda não foram agendados.
        /// </summary>
        /// <param name="ListAll">Determina se a função deve retornar os eventos processados.</param>
        Task<IEnumerable<HandshakeModel>> ListarEventosHandshake(bool ListAll = false);

        /// <summary>
        /// Envia uma mensagem para o Provider informando que a plataforma aceitou a negociação.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do OrderIntegration para identificar o evento de Handshake</param>
        Task<HandshakePlatformCreatedModel> AceitarDisputa(int orderIntegrationId);

        /// <summary>
        /// Envia uma mensagem para o Provider informando que a plataforma rejeitou a negociação.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do OrderIntegration para identificar o evento de Handshake</param>
        Task<HandshakePlatformCreatedModel> RejeitarDisputa(int orderIntegrationId, HandshakePlatformRejectModel handshakePlatformRejectModel);

        /// <summary>
        /// Envia uma mensagem para o Provider informando que a plataforma gostaria de negociar valores.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do OrderIntegration para identificar o evento de Handshake</param>
        Task<HandshakePlatformCreatedModel> EnviarUmaProposta(int orderIntegrationId, HandshakePlatformAlternativeModel handshakePlatformAlternativeModel);

        /// <summary>
        /// Retorna os dados do handshake dispute através do pedido de integração
        /// </summary>
        /// <param name="orderIntegrationId">Chave do OrderIntegration para identificar o evento de Handshake</param>
        /// <returns></returns>
        HandshakeDisputeModel ObterHandshakeDispute(int orderIntegrationId);

        /// <summary>
        /// Retorna os dados do handshake events através do pedido de integração
        /// </summary>
        /// <param name="orderIntegrationId">Chave do OrderIntegration para identificar o evento de Handshake</param>
        /// <returns></returns>
        IList<HandshakeEventModel> ObterHandshakeEvents(int orderIntegrationId);

        /// <summary>
        /// Atualiza o campo ORDERINTEGRATION.STATUSORDERINTEGRATION com o status escolhido.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do OrderIntegration quem será atualizado</param>
        /// <param name="statusOrderIntegration">Status desejado para a integração</param>
        void UpdateOrderIntegrationStatus(int orderIntegrationId, StatusOrderIntegration statusOrderIntegration);

        /// <summary>
        /// Solicita o status da integração do pedido
        /// </summary>
        /// <param name="orderIntegrationId">Chave do OrderIntegration quem será atualizado</param>
        /// <returns></returns>
        StatusOrderIntegration GetStatusOrderIntegration(int orderIntegrationId);

        /// <summary>
        /// Tenta destravar negociações incompletas no Open Delivery
        /// </summary>
        /// <param name="orderIntegrationId">Chave da negociação que será analizada</param>
        /// <returns></returns>
        bool TentarAutoCurarNegociacaoIncompleta(int orderIntegrationId);
        /// <summary>
        /// providerId is a short, matching the type used for provider keys in the order data
        /// service.
        /// </summary>
        List<OrderIntegration> ListarNegociacoesPendentes(short providerId);
    }
}
