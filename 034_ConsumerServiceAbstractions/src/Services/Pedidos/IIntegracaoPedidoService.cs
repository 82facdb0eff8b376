/*
 * Order integration contract: two synchronous info lookups by order code and four asynchronous
 * calls for delivery release, request and tracking.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using DeliveryIntegration.Domain.Models;
using System.Threading.Tasks;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IIntegracaoPedidoService
    {
        /// <summary>
        /// faultItens is a flag passed alongside the order code.
        /// </summary>
        SingleResponse<IntegracaoInfoModel> ObterInfoIntegracao(int codPedido , bool faultItens);
        SingleResponse<IntegracaoEntregaInfoModel> ObterInfoIntegracaoEntrega(int codPedido);
        /// <summary>
        /// Two overloads with the same result type: one takes latitude and longitude, the other an
        /// order code.
        /// </summary>
        Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(double latitude, double longitude);
        Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(int codPedido);
        Task<SingleResponse<RetornoSolicitacaoDeliveryModel>> SolicitarEntregaDeliveryAsync(int codPedido, string cotacaoId, FormaPagamentoEntrega formaPagamento);
        Task<SingleResponse<RastreamentoPedidoResponseModel>> ObterRastreamentoEntregaAsync(int codigoPedido);


    }
}
