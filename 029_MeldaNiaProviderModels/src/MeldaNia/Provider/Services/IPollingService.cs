using MeldaNia.Provider.Models.Polling;
using MeldaNia.Provider.Models.Sales;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    /// <summary>
    /// Serviço de polling do MeldaNia, responsável pela troca de dados de estabelecimentos e pedidos.
    /// </summary>
    public interface IPollingService
    {
        /// <summary>
        /// Obtém os dados do estabelecimento vinculado ao token BarrerToken informado como header (GET /polling/{version}/merchant).
        /// </summary>
        /// <param name="request">Parâmetros da consulta</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<MerchantResponse> GetMyMerchantAsync(GetMyMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém os dados do estabelecimento vinculado ao estabelecimento informado na rota da requisição (GET /polling/{version}/merchants/{external_id}?is_url={isUrl}).
        /// </summary>
        /// <param name="request">Parâmetros da request</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<MerchantResponse> GetMerchantAsync(GetMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém o status do estabelecimento vinculado ao estabelecimento informado na rota da requisição (GET /polling/{version}/merchants/{external_id}/status?is_url={isUrl}).
        /// </summary>
        /// <param name="request">Parâmetros da request</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<MerchantStatusResponse> GetMerchantStatusAsync(MerchantStatusRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Publica os dados do estabelecimento (POST /polling/{version}/merchants).
        /// </summary>
        /// <param name="request">Dados de estabelecimento no MeldaNia.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<MerchantResponse> PublishMerchantAsync(PublishMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Publica um pedido do estabelecimento.
        /// </summary>
        /// <param name="request">Dados do pedido no MeldaNia.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<OrderResponse> PublishOrderAsync(PublishOrderRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém as alterações de polling (edições, endpoints sem polling, etc) no estabelecimento vinculado ao token BarrerToken informado como header (GET /polling/{version}/merchant/polling?size={size}&last_poll={lastPoll}).
        /// </summary>
        /// <param name="request">Parâmetros da request</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<SendPollingMerchantResponse> PollingAsync(SendPollingMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Confirma que as alterações de polling foram recebidas no estabelecimento vinculado ao token BarrerToken informado como header (GET /polling/{version}/merchant/polling/ack?size={size}&last_poll={lastPoll}).
        /// </summary>
        /// <param name="request">Parâmetros da request</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<SendPollingAckMerchantResponse> PollingAckAsync(SendPollingAckMerchantRequest request, CancellationToken cancellationToken = default);
    }
}
