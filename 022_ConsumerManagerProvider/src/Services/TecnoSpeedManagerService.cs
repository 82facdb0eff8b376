/*
 * Wraps the manager API's endpoints as async calls that all follow one pattern. Each call refuses
 * a request without authentication, writes the endpoint's full URL into the request's ResourceUrl,
 * then hands it to the inherited RequestAsync and returns the typed reply unchanged. The base
 * address is read from the injected ManagerSettings on every call. Requests are changed in place:
 * ResourceUrl is overwritten on every call, so any URL the caller set beforehand is ignored.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Consumer.Manager.Provider.Models.TecnoSpeedManager;
using Consumer.Providers.Application.Services;
using Microsoft.Extensions.Logging;

namespace Consumer.Manager.Provider.Services
{
    public class TecnoSpeedManagerService : BaseService, ITecnoSpeedManagerService
    {
        /// <summary>
        /// Read at call time rather than cached, so each call builds its URL from the current
        /// TecnoSpeedManagerApiAddress value.
        /// </summary>
        private readonly ManagerSettings _settings;
        /// <summary>
        /// Settings are kept here, while clientFactory and logger go to BaseService and are not
        /// used directly by this class.
        /// </summary>
        public TecnoSpeedManagerService(ManagerSettings settings, IHttpClientFactory clientFactory, ILogger logger) : base(clientFactory, logger)
        {
            _settings = settings;
        }

        public async Task<GetStatesTecnoSpeedResponse> GetStatesTecnoSpeedAsync(GetStatesTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Because this check comes before the URL is set, a refused request leaves with its
            // ResourceUrl untouched and no HTTP call made.
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // With a base address of base, the URL becomes base/v1/states. The address is joined
            // with a literal slash, so a trailing slash in settings yields a double slash.
            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v1/states";
            // The cancellation token is forwarded so the caller can abandon the HTTP call;
            // whatever RequestAsync returns is passed back as it is.
            var response = await RequestAsync<GetStatesTecnoSpeedRequest, GetStatesTecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        /// <summary>
        /// Same pattern as the states call. Any filter must already be on the request, since this
        /// method sets only the URL.
        /// </summary>
        public async Task<GetCitiesTecnoSpeedResponse> GetCitiesTecnoSpeedAsync(GetCitiesTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v1/cities";
            var response = await RequestAsync<GetCitiesTecnoSpeedRequest, GetCitiesTecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<TecnoSpeedResponse> RegisterGroupTecnoSpeedAsync(RegisterGroupTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v1/group";
            var response = await RequestAsync<RegisterGroupTecnoSpeedRequest, TecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<TecnoSpeedResponse> RegisterCompanyTecnoSpeedAsync(RegisterCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Same address as UpdateCompanyTecnoSpeedAsync. Only the request object passed in
            // tells the two calls apart, since this method sets nothing but the URL.
            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v1/company";
            var response = await RequestAsync<RegisterCompanyTecnoSpeedRequest, TecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<TecnoSpeedResponse> UpdateCertificateNFCeTecnoSpeedAsync(UpdateCertificateNFCeTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // The certificate update has its own v1 path and returns only the shared
            // TecnoSpeedResponse.
            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v1/certificate";
            var response = await RequestAsync<UpdateCertificateNFCeTecnoSpeedRequest, TecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<TecnoSpeedResponse> UpdateCompanyTecnoSpeedAsync(UpdateCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // Reuses /v1/company from the register call, so changing this path for updates must
            // leave registration's path alone.
            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v1/company";
            var response = await RequestAsync<UpdateCompanyTecnoSpeedRequest, TecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<GetGroupWithCompaniesTecnoSpeedResponse> GetGroupWithCompaniesTecnoSpeedAsync(GetGroupWithCompaniesTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // From here on the paths move to v2, while the base address is still the same setting
            // the v1 calls use.
            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v2/group/with-companies";
            var response = await RequestAsync<GetGroupWithCompaniesTecnoSpeedRequest, GetGroupWithCompaniesTecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<TecnoSpeedResponse> DeactivateCompanyTecnoSpeedAsync(DeactivateCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v2/company/deactivate";
            var response = await RequestAsync<DeactivateCompanyTecnoSpeedRequest, TecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<TecnoSpeedResponse> ActivateCompanyFiscalModuleTecnoSpeedAsync(ActivateCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v2/company/activate-fiscal-module";
            var response = await RequestAsync<ActivateCompanyTecnoSpeedRequest, TecnoSpeedResponse>(request, cancellationToken);
            return response;
        }

        public async Task<ActivateLicenseTecnoSpeedResponse> ActivateLicenseTecnoSpeedAsync(ActivateLicenseTecnoSpeedRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            // This is the only path built from request data. With CustomerId 42 it becomes
            // {address}/v2/licenses/42/activate, so CustomerId must be set before calling; its
            // value is interpolated with no escaping.
            request.ResourceUrl = $"{_settings.TecnoSpeedManagerApiAddress}/v2/licenses/{request.CustomerId}/activate";
            var response = await RequestAsync<ActivateLicenseTecnoSpeedRequest, ActivateLicenseTecnoSpeedResponse>(request, cancellationToken);
            return response;
        }
    }
}
