using Consumer.Providers.Application.Models;
using MeldaNia.Provider.Models.Sales;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    /// <summary>
    /// Serviço de vendas do MeldaNia, responsável por pedidos e informações de delivery.
    /// </summary>
    public interface ISalesService
    {
        /// <summary>
        /// Obtém os dados do pedido realizado no restaurante informado (GET /merchants/{merchant_id}/orders/{order_id}).
        /// </summary>
        /// <param name="request">Parâmetros de consulta do pedido.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<OrderResponse> GetOrderAsync(GetOrderRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém o status do pedido atribuído ao id informado (GET /merchants/{merchant_id}/orders/{external_id}?is_url={isUrl}).
        /// </summary>
        /// <param name="request">Parâmetros da consulta do status de um pedido.</param>
        Task<OrderStatusResponse> GetOrderStatusAsync(GetOrderStatusRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Atualiza o status do pedido informado na rota da requisição (POST /merchants/{merchant_id}/orders/{external_id}/status?is_url={isUrl}).
        /// </summary>
        /// <param name="request">Parâmetros para atualizar o status do pedido.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<Response> ChangeOrderStatusAsync(ChangeOrderStatusRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Verificar se pedidos com determinadas condições existem (POST /merchants/{merchant_id}/orders/exists). 
        /// </summary>
        /// <param name="request">Parâmetros de consulta do pedido.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<ExistsCustomerOrdersResponse> ExistsCustomerOrdersAsync(ExistsCustomerOrdersRequest request, CancellationToken cancellationToken = default);
    }
}
