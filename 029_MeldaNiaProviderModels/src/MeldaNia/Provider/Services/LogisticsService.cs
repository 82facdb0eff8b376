/*
 * Wraps the logistics HTTP endpoints. Each method builds an absolute URL from the configured
 * LogisticsApiAddress and, in some cases, a field of the request. It writes that URL into the
 * request's ResourceUrl, hands the request to the inherited RequestAsync and returns the result
 * unchanged. Only the four merchant and delivery-area publish and delete calls test
 * HasAuthentication and throw UnauthorizedAccessException before anything is sent; the address
 * lookups and the delivery-area reads have no such check. The settings are the only state held:
 * they are set once in the constructor and read on every call.
 */
using Consumer.Providers.Application.Services;
using Consumer.Providers.Application.Models;
using MeldaNia.Provider.Models.Logistics;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    public class LogisticsService : BaseService, ILogisticsService
    {
        /// <summary>
        /// Supplies LogisticsApiAddress, the base of every URL built in this class; it is never
        /// reassigned after construction.
        /// </summary>
        private readonly MeldaNiaSettings _settings;

        /// <summary>
        /// The factory, logger and optional initOptions callback go straight to BaseService; only
        /// the settings are kept here.
        /// </summary>
        public LogisticsService(MeldaNiaSettings settings,
                                IHttpClientFactory clientFactory,
                                ILogger logger,
                                Action<IBaseService> initOptions = null)
            : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        public async Task<GetAddressByZipCodeResponse> GetZipCodeAsync(GetAddressByZipCodeRequest request, CancellationToken cancellationToken = default)
        {
            // The zip code becomes a path segment, so ZipCode 01001000 targets
            // .../addresses/zipCode/01001000. A null ZipCode interpolates as an empty string,
            // leaving the path ending in a slash.
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/addresses/zipCode/{request.ZipCode}";

            var response = await RequestAsync<GetAddressByZipCodeRequest, GetAddressByZipCodeResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetLatitudeLongitudeResponse> GetLatitudeLongitudeAsync(GetLatitudeLongitudeRequest request, CancellationToken cancellationToken = default)
        {
            // The path is fixed; unlike the zip code lookup, no request field is placed in it.
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/addresses/latitude-longitude";

            var response = await RequestAsync<GetLatitudeLongitudeRequest, GetLatitudeLongitudeResponse>(request, cancellationToken);

            return response;
        }

        public async Task<PublishMerchantResponse> PublishMerchantAsync(PublishMerchantRequest request, CancellationToken cancellationToken = default)
        {
            // Checked before the URL is written, so an unauthenticated request fails without being
            // changed or sent.
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Same path as DeleteMerchantAsync, and no Method is set here, so the HTTP verb comes
            // entirely from how the request object was built.
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/merchants";

            var response = await RequestAsync<PublishMerchantRequest, PublishMerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<DeleteMerchantResponse> DeleteMerchantAsync(DeleteMerchantRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Shares the /merchants path with PublishMerchantAsync; the two calls differ only in
            // request type and whatever Method that type carries.
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/merchants";

            var response = await RequestAsync<DeleteMerchantRequest, DeleteMerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetMerchantDeliveryAreaByCustomerResponse> GetMerchantDeliveryAreaByCustomerAsync(GetMerchantDeliveryAreaByCustomerRequest request, CancellationToken cancellationToken = default)
        {
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/merchants/delivery-areas/customer";

            var response = await RequestAsync<GetMerchantDeliveryAreaByCustomerRequest, GetMerchantDeliveryAreaByCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetMerchantDeliveryAreasResponse> GetMerchantDeliveryAreasAsync(GetMerchantDeliveryAreasRequest request, CancellationToken cancellationToken = default)
        {
            // A MerchantId of 15 gives .../merchants/15/delivery-areas.
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/merchants/{request.MerchantId}/delivery-areas";

            var response = await RequestAsync<GetMerchantDeliveryAreasRequest, GetMerchantDeliveryAreasResponse>(request, cancellationToken);

            return response;
        }

        public async Task<PublishAreaResponse> PublishMerchantDeliveryAreasAsync(PublishMerchantDeliveryAreasRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Any Method the request already had is overwritten. DeleteMerchantDeliveryAreasAsync
            // uses the same path, so this forced POST is what tells the two calls apart.
            request.Method = RequestMethod.POST;
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/merchants/delivery-areas";

            var response = await RequestAsync<PublishMerchantDeliveryAreasRequest, PublishAreaResponse>(request, cancellationToken);

            return response;
        }

        public async Task<DeleteMerchantDeliveryAreasResponse> DeleteMerchantDeliveryAreasAsync(DeleteMerchantDeliveryAreasRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Overrides any Method the request had; since the path is shared with
            // PublishMerchantDeliveryAreasAsync, DELETE is what distinguishes this call.
            request.Method = RequestMethod.DELETE;
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/merchants/delivery-areas";

            var response = await RequestAsync<DeleteMerchantDeliveryAreasRequest, DeleteMerchantDeliveryAreasResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetDeliveryAreasByMerchantsResponse> GetDeliveryAreasByMerchantsAsync(GetDeliveryAreasByMerchantsRequest request, CancellationToken cancellationToken = default)
        {
            // No merchant id is placed in this fixed path, so the URL alone does not select any
            // merchant.
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/delivery-areas";

            var response = await RequestAsync<GetDeliveryAreasByMerchantsRequest, GetDeliveryAreasByMerchantsResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetDeliveryAreasForRegionsResponse> GetDeliveryAreasForRegionsAsync(GetDeliveryAreasForRegionsRequest request, CancellationToken cancellationToken = default)
        {
            request.ResourceUrl = $"{_settings.LogisticsApiAddress}/delivery-areas/regions";

            var response = await RequestAsync<GetDeliveryAreasForRegionsRequest, GetDeliveryAreasForRegionsResponse>(request, cancellationToken);

            return response;
        }
    }
}
