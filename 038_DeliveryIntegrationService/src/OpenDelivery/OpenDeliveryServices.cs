/*
 * Declares the Open Delivery contracts as two interfaces. The logistics one polls events, changes
 * an integrated order's status, and, for one local order and one provider, checks the delivery
 * release, requests a courier or cancels it. The merchant one sends, removes or validates the
 * store's registration with a provider. Results come back as the shared response types or as
 * domain models.
 */
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.OpenDelivery;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.OpenDelivery
{
    /// <summary>
    /// Open Delivery logistics providers: events, status and on-demand couriers.
    /// </summary>
    public interface IOpenDeliveryLogisticsService
    {
        /// <summary>
        /// Here the provider is nullable, while the courier calls below each need a definite
        /// provider.
        /// </summary>
        Task<ListResponse<EventoModel>> ReceberEventosAsync(OpenDeliveryOriginProvider? provider);
        Task<IExecutionResponse> AlterarStatusPedidoAsync(int orderIntegrationId, OrderStatusChangeParam param);
        Task<LiberacaoDeliveryModel> ObterLiberacaoDeliveryAsync(OpenDeliveryOriginProvider provider, int localOrderId);
        Task<RetornoSolicitacaoDeliveryModel> SolicitarEntregadorAsync(OpenDeliveryOriginProvider provider, int localOrderId, int localUserId, FormaPagamentoEntrega formaPagamento);
        Task<bool> CancelarEntregadorAsync(OpenDeliveryOriginProvider provider, int localOrderId);
    }

    /// <summary>
    /// Registration of the store with an Open Delivery logistics provider.
    /// </summary>
    public interface IOpenDeliveryMerchantService
    {
        Task<IExecutionResponse> EnviarMerchantAsync(MerchantDto merchant);
        Task<IExecutionResponse> RemoverMerchantAsync(MerchantDto merchant);
        Task<IExecutionResponse> ValidarCredenciaisAsync(OpenDeliveryConfig config);
    }
}
