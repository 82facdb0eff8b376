using MeldaNia.Provider.Models.Logistics;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    /// <summary>
    /// Serviço responsável por operações logísticas, como cálculo de logísticas, publicação de merchants e áreas de entrega
    /// </summary>
    public interface ILogisticsService
    {
        /// <summary>
        /// Calcula informações do CEP (GET /zipcode/{zipCode}).
        /// </summary>
        /// <param name="request">Parâmetros da consulta</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetAddressByZipCodeResponse> GetZipCodeAsync(GetAddressByZipCodeRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Calcula a latitude e longitude a partir de um endereço (GET /latitude-longitude).
        /// </summary>
        /// <param name="request">Parâmetros da consulta</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetLatitudeLongitudeResponse> GetLatitudeLongitudeAsync(GetLatitudeLongitudeRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Publica as informações de um estabelecimento para fins logísticos (POST /merchants).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe a nova versão por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Dados do estabelecimento.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<PublishMerchantResponse> PublishMerchantAsync(PublishMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Apaga as informações de um estabelecimento para fins logísticos (DELETE /merchants/{merchantId}).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe a nova versão por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Dados do estabelecimento.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<DeleteMerchantResponse> DeleteMerchantAsync(DeleteMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Retorna as areas geometricas delimitadas por um Merchant. Esse endpoint é transparente para o cliente (GET /merchants/{merchant_id}/delivery-areas).
        /// </summary>
        /// <param name="request">Parâmetros da consulta</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantDeliveryAreasResponse> GetMerchantDeliveryAreasAsync(GetMerchantDeliveryAreasRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém as areas geométricas que contienem a latitude e longitude de um cliente (GET /merchants/{merchant_id}/delivery-areas/latitude/{latitude}/longitude/{longitude}).
        /// </summary>
        /// <param name="request">Parâmetros da consulta</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantDeliveryAreaByCustomerResponse> GetMerchantDeliveryAreaByCustomerAsync(GetMerchantDeliveryAreaByCustomerRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Publica as areas geometricas delimitadas por um Merchant. Esse endpoint é transparente para o cliente (POST /merchants/{merchant_id}/delivery-areas).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe a nova versão por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Dados para publicação das áreas de entrega.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<PublishAreaResponse> PublishMerchantDeliveryAreasAsync(PublishMerchantDeliveryAreasRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Apaga as areas geometricas delimitadas por um Merchant (DELETE /merchants/{merchant_id}/delivery-areas).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe a nova versão por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Dados para exclusão das áreas de entrega de vários merchants.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<DeleteMerchantDeliveryAreasResponse> DeleteMerchantDeliveryAreasAsync(DeleteMerchantDeliveryAreasRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Retorna as areas geometricas delimitadas por todos merchants externos da mesma região que o merchant passado. Esse endpoint é transparente para o cliente (GET /delivery-areas/merchants/{merchant_id}?size={size}).
        /// </summary>
        /// <param name="request">Parâmetros da consulta.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetDeliveryAreasByMerchantsResponse> GetDeliveryAreasByMerchantsAsync(GetDeliveryAreasByMerchantsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Retorna as areas geometricas delimitadas por todos merchants da região passada. Esse endpoint é transparente para o cliente (GET /delivery-areas/regions/{region_name}).
        /// </summary>
        /// <param name="request">Parâmetros da consulta.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetDeliveryAreasForRegionsResponse> GetDeliveryAreasForRegionsAsync(GetDeliveryAreasForRegionsRequest request, CancellationToken cancellationToken = default);
    }
}
