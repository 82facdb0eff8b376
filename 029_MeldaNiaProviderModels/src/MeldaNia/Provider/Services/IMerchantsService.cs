using MeldaNia.Provider.Models.Merchants;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    /// <summary>
    /// Serviço responsável por consultas de merchants, entrega, formas de pagamento e horários de funcionamento.
    /// </summary>
    public interface IMerchantsService
    {
        /// <summary>
        /// Obtém os dados do restaruante informado (GET /merchants/{merchant_url_id}).
        /// </summary>
        /// <param name="request">Parâmetros de consulta do merchant por url id.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantResponse> GetAsync(GetMerchantByUrlRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém os dados completos do restaruante informado (GET /merchants/{merchantId}/details?bag_id={bagId}&bag_expanded={bagExpanded}).
        /// </summary>
        /// <param name="request">Parâmetros de consulta do merchant por id.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantResponse> GetAsync(GetMerchantRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém os dados de entrega do restaurante (GET /merchants/{merchantId}/delivery?bag_id={bagId}&bag_expanded={bagExpanded}&address_latitude={addressLatitude}&address_longitude={addressLongitude}&recalculate_delivery_cost={recalculateDeliveryCost}&recalculate_minimum_order_value={recalculateMinimumOrderValue}).
        /// </summary>
        /// <param name="request">Parâmetros de consulta de entrega do merchant.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantDeliveryResponse> GetDeliveryAsync(GetMerchantDeliveryRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém as formas de pagamento do restaurante (GET /merchants/{merchantId}/payment-methods?bag_id={bagId}&bag_expanded={bagExpanded}).
        /// </summary>
        /// <param name="request">Parâmetros de consulta de formas de pagamento.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantPaymentMethodsResponse> GetPaymentMethodsAsync(GetMerchantPaymentMethodsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém o horário de funcionamento do restaurante (GET /merchants/{merchantId}/schedules?bag_id={bagId}&bag_expanded={bagExpanded}).
        /// </summary>
        /// <param name="request">Parâmetros da consulta de horários de funcionamento.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantSchedulesResponse> GetSchedulesAsync(GetMerchantSchedulesRequest request, CancellationToken cancellationToken = default);


        /// <summary>
        /// Valida se o Merchant esta aberto.
        /// </summary>
        /// <param name="request">Parâmetros da consulta de horários de funcionamento.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<ValidateMerchantScheduleResponse> ValidateScheduleAsync(ValidateMerchantScheduleRequest request, CancellationToken cancellationToken = default);


        /// <summary>
        /// Obtém o cliente relacionado a um número de telefone (GET /merchants/{merchantId}/customers/{phoneNumber}).
        /// </summary>
        /// <param name="customerRequest">Parâmetros de consulta do cliente, com o número de telefone sem a máscara no formato <code>"{DDD}{Número}"</code>.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantCustomerResponse> GetCustomerAsync(GetMerchantCustomerRequest customerRequest, CancellationToken cancellationToken = default);

     
        /// <summary>
        /// Adiciona ou atualiza o endereço do cliente (POST /merchants/{merchantId}/customer-addresses).
        /// </summary>
        /// <param name="request">Dados do endereço.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<MerchantCustomerAddressResponse> AddOrUpdateCustomerAddressAsync(AddOrUpdateCustomerAddressRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Publica as informações (nome, logo e banner) do estabelecimento (POST /merchants/{id}/images).
        /// </summary>
        /// <param name="request">Dados das imagens do estabelecimento.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<PublishMerchantImagesResponse> PublishImagesAsync(PublishMerchantImagesRequest request, CancellationToken cancellationToken = default);

    }
}
