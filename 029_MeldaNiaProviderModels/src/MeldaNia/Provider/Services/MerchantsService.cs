/*
 * Client for the merchants API. Every method first rejects a request whose HasAuthentication is
 * false with UnauthorizedAccessException. It then writes an absolute URL, built from
 * MerchantsApiAddress and ids on the request, into ResourceUrl and returns whatever the inherited
 * RequestAsync yields. Merchant paths are keyed by MerchantId and customer paths by CustomerId.
 * Only AddOrUpdateCustomerAddressAsync sets the HTTP method itself; the other calls use whatever
 * Method the request object already carries.
 */
using Consumer.Providers.Application.Models;
using Consumer.Providers.Application.Services;
using MeldaNia.Provider.Models.Merchants;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    public class MerchantsService : BaseService, IMerchantsService
    {
        /// <summary>
        /// Source of MerchantsApiAddress, the base of every URL built in this class; it is
        /// read-only after construction.
        /// </summary>
        private readonly MeldaNiaSettings _settings;

        /// <summary>
        /// Everything except the settings is forwarded to BaseService.
        /// </summary>
        public MerchantsService(MeldaNiaSettings settings,
                                IHttpClientFactory clientFactory,
                                ILogger logger,
                                Action<IBaseService> initOptions = null)
            : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        public async Task<GetMerchantResponse> GetAsync(GetMerchantRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // MerchantId 15 gives .../merchants/15. A null id leaves .../merchants/, which differs
            // from the bare path used by the overload below.
            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/merchants/{request.MerchantId}";

            var response = await RequestAsync<GetMerchantRequest, GetMerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetMerchantResponse> GetAsync(GetMerchantByUrlRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // There is no id in the path, yet this overload returns the same GetMerchantResponse
            // as the id-based one, so the URL alone does not identify the merchant.
            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/merchants";

            var response = await RequestAsync<GetMerchantByUrlRequest, GetMerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetMerchantDeliveryResponse> GetDeliveryAsync(GetMerchantDeliveryRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Delivery data is a child of the merchant path: MerchantId 15 gives
            // .../merchants/15/delivery.
            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/merchants/{request.MerchantId}/delivery";

            var response = await RequestAsync<GetMerchantDeliveryRequest, GetMerchantDeliveryResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetMerchantPaymentMethodsResponse> GetPaymentMethodsAsync(GetMerchantPaymentMethodsRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/merchants/{request.MerchantId}/payment-methods";

            var response = await RequestAsync<GetMerchantPaymentMethodsRequest, GetMerchantPaymentMethodsResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetMerchantSchedulesResponse> GetSchedulesAsync(GetMerchantSchedulesRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/merchants/{request.MerchantId}/schedules";

            var response = await RequestAsync<GetMerchantSchedulesRequest, GetMerchantSchedulesResponse>(request, cancellationToken);

            return response;
        }

        public async Task<ValidateMerchantScheduleResponse> ValidateScheduleAsync(ValidateMerchantScheduleRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Validation targets a child of the schedules path: MerchantId 15 yields
            // .../merchants/15/schedules/validate.
            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/merchants/{request.MerchantId}/schedules/validate";

            var response = await RequestAsync<ValidateMerchantScheduleRequest, ValidateMerchantScheduleResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetMerchantCustomerResponse> GetCustomerAsync(GetMerchantCustomerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Customer paths share the base address with merchant paths but start at /customers,
            // keyed by CustomerId.
            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/customers/{request.CustomerId}";

            var response = await RequestAsync<GetMerchantCustomerRequest, GetMerchantCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<MerchantCustomerAddressResponse> AddOrUpdateCustomerAddressAsync(AddOrUpdateCustomerAddressRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // HasAddressId decides between updating a known address and creating a new one, and
            // that choice sets both the verb and the URL.
            if (request.HasAddressId())
            {
                // Update: CustomerId 42 and AddressId 7 give PUT .../customers/42/addresses/7.
                request.Method = RequestMethod.PUT;
                request.ResourceUrl = $"{_settings.MerchantsApiAddress}/customers/{request.CustomerId}/addresses/{request.AddressId}";
            }
            else
            {
                // Create: with no address id, the same customer gives POST
                // .../customers/42/addresses, the collection path.
                request.Method = RequestMethod.POST;
                request.ResourceUrl = $"{_settings.MerchantsApiAddress}/customers/{request.CustomerId}/addresses";
            }

            var response = await RequestAsync<AddOrUpdateCustomerAddressRequest, MerchantCustomerAddressResponse>(request, cancellationToken);

            return response;
        }

        public async Task<PublishMerchantImagesResponse> PublishImagesAsync(PublishMerchantImagesRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // The images path carries no merchant id; the URL does not name the merchant.
            request.ResourceUrl = $"{_settings.MerchantsApiAddress}/merchants/images";

            var response = await RequestAsync<PublishMerchantImagesRequest, PublishMerchantImagesResponse>(request, cancellationToken);

            return response;
        }
    }
}
