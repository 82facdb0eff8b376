using Consumer.Providers.Application.Models;
using MeldaNia.Provider.Models.Benefits;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    /// <summary>
    /// Serviço de benefícios do MeldaNia, responsável por gerenciar campanhas, cupons e fidelidade.
    /// </summary>
    public interface IBenefitsService
    {
        /// <summary>
        /// Obtém informações completas de um restaurante (ambos os endpoints GET /merchants e GET /merchants/{url_id}).
        /// Retorna dados básicos, endereços, configurações operacionais, pagamentos e horários de funcionamento.
        /// Suporta diferentes níveis de detalhamento através do parâmetro IncludeDetails.
        /// </summary>
        /// <param name="request">Parâmetros da consulta (ID, nome, proxy, filtros de detalhe).</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        /// <returns>Lista paginada de restaurantes com detalhes configuráveis.</returns>
        Task<MerchantResponse> GetMerchantAsync(GetMerchantRequest request, CancellationToken cancellationToken = default);

         /// <summary>
        /// Publica a inclusão ou atualização do estabelecimento (endpoint POST /merchants).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe a nova versão por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Dados do estabelecimento.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<MerchantResponse> PublishMerchantAsync(PublishMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Publica melhoria de pedido, ofertas de entrega grátis e descontos para parceiros de benefícios (POST /promotions).
        /// </summary>
        /// <param name="request">Dados da promoção.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<PromotionsResponse> PublishPromotionsAsync(PublishPromotionsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém as promoções publicadas para o parceiro de benefícios (GET /promotions).
        /// </summary>
        /// <param name="request">Parâmetros de consulta de promoções.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<PromotionsResponse> GetPromotionsAsync(GetPromotionsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém uma promoção específica pelo ID (GET /promotions/{id}).
        /// </summary>
        /// <param name="request">Parâmetros de consulta da promoção.</param>
        Task<PromotionResponse> GetPromotionAsync(GetPromotionRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém cupons de benefícios para o merchant associado (GET /coupons).
        /// </summary>
        /// <param name="request">Parâmetros de consulta de cupons.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<CouponsResponse> GetCouponsAsync(GetCouponRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém um cupom específico pelo nome (GET /coupons/{coupon_name}).
        /// </summary>
        /// <param name="request">Parâmetros de consulta do cupom.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<CouponResponse> GetCouponByNameAsync(GetCouponRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Valida uma campanha de fidelidade para antes de realizar a confirmação do pedido.
        /// </summary>
        /// <param name="request">Dados para validação da campanha.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<Response> ValidateLoyaltyCampaignAsync(ValidateLoyaltyCampaignRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Resgata pontos da campanha de fidelidade para realizar um desconto no pedido.
        /// </summary>
        /// <param name="request">Dados para resgatar os pontos da campanha.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<Response> RedeemLoyaltyCampaignAsync(RedeemLoyaltyCampaignRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Credita o cliente automaticamente com pontos (Valor) ou carimbos (Quantidade) da campanha.
        /// </summary>
        /// <param name="request">Dados para creditar pontos ou carimbos da campanha de fidelidade.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<Response> RewardLoyaltyCampaignAsync(RewardLoyaltyCampaignRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Estorna a Recompensa em caso de cancelamento de pedido ou pedido inválido.
        /// </summary>
        /// <param name="request">Dados para estornar os pontos debitados na campanha.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<Response> ReverseLoyaltyCampaignAsync(ReverseLoyaltyCampaignRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém o extrato de campanha de fidelidade do cliente, como a pontuação atual, data de vencimento e histórico recente de pontuação.
        /// </summary>
        /// <param name="request">Dados da consulta de extrado.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<LoyaltyCampaignCustomerExtractsResponse> GetLoyaltyCampaignCustomerExtractsAsync(GetLoyaltyCampaignCustomerExtractsRequest request, CancellationToken cancellationToken = default);
    }
}
