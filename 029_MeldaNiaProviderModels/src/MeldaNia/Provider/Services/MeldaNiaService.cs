/*
 * Sends one authenticated request to the mdcardapio/limpar-cache path under MeldaNiaApiAddress
 * through the inherited RequestAsync and returns its result as is. The settings passed to the
 * constructor are the only state kept.
 */
using Consumer.Providers.Application.Services;
using MeldaNia.Provider.Models.MeldaNia;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    public class MeldaNiaService : BaseService, IMeldaNiaService
    {
        private readonly MeldaNiaSettings _settings;

        public MeldaNiaService(MeldaNiaSettings settings,
                               IHttpClientFactory clientFactory,
                               ILogger logger,
                               Action<IBaseService> initOptions = null)
            : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        public async Task<ClearAllFromCacheResponse> ClearAllFromCacheAsync(ClearAllFromCacheRequest request, CancellationToken cancellationToken = default)
        {
            // Fails with UnauthorizedAccessException before the URL is set or anything is sent.
            if (!request.HasAuthentication())
                throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.MeldaNiaApiAddress}/mdcardapio/limpar-cache";

            var response = await RequestAsync<ClearAllFromCacheRequest, ClearAllFromCacheResponse>(request, cancellationToken);

            return response;
        }
    }
}
