/*
 * Client for the sales API. Each method rejects an unauthenticated request with
 * UnauthorizedAccessException, sets ResourceUrl from SalesApiAddress and an order or customer id,
 * and returns what the inherited RequestAsync produces. No method here sets the HTTP verb; it
 * comes from the request class, which matters where two calls share a URL.
 */
using Consumer.Providers.Application.Models;
using Consumer.Providers.Application.Services;
using MeldaNia.Provider.Models.Sales;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    public class SalesService : BaseService, ISalesService
    {
        private readonly MeldaNiaSettings _settings;

        public SalesService(MeldaNiaSettings settings,
                            IHttpClientFactory clientFactory,
                            ILogger logger,
                            Action<IBaseService> initOptions = null)
            : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        public async Task<OrderResponse> GetOrderAsync(GetOrderRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.SalesApiAddress}/orders/{request.OrderId}";

            var response = await RequestAsync<GetOrderRequest, OrderResponse>(request, cancellationToken);

            return response;
        }

        public async Task<OrderStatusResponse> GetOrderStatusAsync(GetOrderStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // This is the same URL as ChangeOrderStatusAsync. GetOrderStatusRequest is built with
            // GET, so reading and changing a status differ only by verb and payload type.
            request.ResourceUrl = $"{_settings.SalesApiAddress}/orders/{request.OrderId}/status";

            var response = await RequestAsync<GetOrderStatusRequest, OrderStatusResponse>(request, cancellationToken);

            return response;
        }

        public async Task<Response> ChangeOrderStatusAsync(ChangeOrderStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // ChangeOrderStatusRequest is built with PUT and JSON content, which separates this
            // call from the status read on the same URL. OrderId abc gives .../orders/abc/status.
            request.ResourceUrl = $"{_settings.SalesApiAddress}/orders/{request.OrderId}/status";

            var response = await RequestAsync<ChangeOrderStatusRequest, Response>(request, cancellationToken);

            return response;
        }

        public async Task<ExistsCustomerOrdersResponse> ExistsCustomerOrdersAsync(ExistsCustomerOrdersRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Only CustomerId is placed in the path; the request's MerchantId and Status do not
            // appear in the URL.
            request.ResourceUrl = $"{_settings.SalesApiAddress}/customers/{request.CustomerId}/orders/exists";

            var response = await RequestAsync<ExistsCustomerOrdersRequest, ExistsCustomerOrdersResponse>(request, cancellationToken);

            return response;
        }
    }
}
