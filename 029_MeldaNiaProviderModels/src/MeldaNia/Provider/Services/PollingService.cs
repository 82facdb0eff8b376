/*
 * Client for the polling API. Each method rejects an unauthenticated request with
 * UnauthorizedAccessException, sets the request's ResourceUrl from PollingApiAddress plus a fixed
 * or id-based path, and returns the result of the inherited RequestAsync. No method sets the HTTP
 * verb, so it comes from the request object. Merchant lookups, merchant and order publishing, and
 * the polling call with its separate acknowledgement path all follow the same order: check, build
 * the URL, send.
 */
using Consumer.Providers.Application.Services;
using MeldaNia.Provider.Models.Polling;
using MeldaNia.Provider.Models.Sales;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    public class PollingService : BaseService, IPollingService
    {
        /// <summary>
        /// Provides PollingApiAddress; it is only read after construction.
        /// </summary>
        private readonly MeldaNiaSettings _settings;

        public PollingService(MeldaNiaSettings settings,
                              IHttpClientFactory clientFactory,
                              ILogger logger,
                              Action<IBaseService> initOptions = null)
            : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        public async Task<MerchantResponse> GetMyMerchantAsync(GetMyMerchantRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Same /merchants base as GetMerchantAsync but with no id, so the URL alone does not
            // select a merchant.
            request.ResourceUrl = $"{_settings.PollingApiAddress}/merchants";

            var response = await RequestAsync<GetMyMerchantRequest, MerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<MerchantResponse> GetMerchantAsync(GetMerchantRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // MerchantId 15 gives .../merchants/15.
            request.ResourceUrl = $"{_settings.PollingApiAddress}/merchants/{request.MerchantId}";

            var response = await RequestAsync<GetMerchantRequest, MerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<MerchantStatusResponse> GetMerchantStatusAsync(MerchantStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Status is a child of the merchant path: MerchantId 15 gives .../merchants/15/status.
            request.ResourceUrl = $"{_settings.PollingApiAddress}/merchants/{request.MerchantId}/status";

            var response = await RequestAsync<MerchantStatusRequest, MerchantStatusResponse>(request, cancellationToken);

            return response;
        }

        public async Task<MerchantResponse> PublishMerchantAsync(PublishMerchantRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Fixed /merchants/publish path; the merchant is not named in the URL.
            request.ResourceUrl = $"{_settings.PollingApiAddress}/merchants/publish";

            var response = await RequestAsync<PublishMerchantRequest, MerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<OrderResponse> PublishOrderAsync(PublishOrderRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Orders are published under the same polling base at /orders/publish, with no order
            // id in the path.
            request.ResourceUrl = $"{_settings.PollingApiAddress}/orders/publish";

            var response = await RequestAsync<PublishOrderRequest, OrderResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SendPollingMerchantResponse> PollingAsync(SendPollingMerchantRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.PollingApiAddress}/polling";

            var response = await RequestAsync<SendPollingMerchantRequest, SendPollingMerchantResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SendPollingAckMerchantResponse> PollingAckAsync(SendPollingAckMerchantRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // The acknowledgement goes to /polling/ack, a child of the polling path above; the two
            // calls share the base but use distinct request and response types.
            request.ResourceUrl = $"{_settings.PollingApiAddress}/polling/ack";

            var response = await RequestAsync<SendPollingAckMerchantRequest, SendPollingAckMerchantResponse>(request, cancellationToken);

            return response;
        }
    }
}
