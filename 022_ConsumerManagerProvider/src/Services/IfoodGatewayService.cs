/*
 * Calls the iFood gateway's authorization and refresh endpoints through the inherited
 * RequestAsync. Each method checks the request's authentication, writes ResourceUrl from
 * IfoodGatewayApiAddress plus a fixed path, then awaits RequestAsync and returns its result. Both
 * methods share one response type.
 */
using Consumer.Manager.Provider.Models.IfoodGateway;
using Consumer.Providers.Application.Services;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Manager.Provider.Services
{
    public class IfoodGatewayService : BaseService, IIfoodGatewayService
    {
        private readonly ManagerSettings _settings;

        /// <summary>
        /// Passes default for the base's third argument, so this service gets no initOptions
        /// callback, unlike ManagerService.
        /// </summary>
        public IfoodGatewayService(ManagerSettings settings, IHttpClientFactory clientFactory, ILogger logger) : base(clientFactory, logger, default)
        {
            _settings = settings;
        }

        public async Task<AuthorizationOrRefreshTokenIfoodResponse> AuthorizationTokenIfoodAsync(AuthorizationTokenIfoodRequest request, CancellationToken cancellationToken = default)
        {
            // Throwing first leaves ResourceUrl unset and never reaches RequestAsync.
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.IfoodGatewayApiAddress}/authorization";

            AuthorizationOrRefreshTokenIfoodResponse response = await RequestAsync<AuthorizationTokenIfoodRequest, AuthorizationOrRefreshTokenIfoodResponse>(request, cancellationToken);

            return response;
        }

        /// <summary>
        /// Same flow as AuthorizationTokenIfoodAsync, differing only in the /refresh path and the
        /// request type.
        /// </summary>
        public async Task<AuthorizationOrRefreshTokenIfoodResponse> RefreshTokenIfoodAsync(RefreshTokenIfoodRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.IfoodGatewayApiAddress}/refresh";

            AuthorizationOrRefreshTokenIfoodResponse response = await RequestAsync<RefreshTokenIfoodRequest, AuthorizationOrRefreshTokenIfoodResponse>(request, cancellationToken);

            return response;
        }
    }
}
