/*
 * Wraps a single TecnoSpeedManagerService built from the given settings, HTTP client factory and
 * logger, for callers that need only that service; ManagerClient builds the same service alongside
 * ManagerService.
 */
using Consumer.Core.Providers.Customizations;
using Consumer.Manager.Provider.Services;
using Microsoft.Extensions.Logging;
using System.Net.Http;

namespace Consumer.Manager.Provider
{
    public class TecnoSpeedManagerClient : ITecnoSpeedManagerClient
    {
        public ManagerSettings Settings { get; private set; }

        public ITecnoSpeedManagerService TecnoSpeedManager { get; private set; }

        public TecnoSpeedManagerClient(ManagerSettings settings, IHttpClientFactory clientFactory, ILogger<ManagerClient> logger)
        {
            Settings = settings;

            TecnoSpeedManager = new TecnoSpeedManagerService(settings, clientFactory, logger);
        }

        /// <summary>
        /// Builds one outside dependency injection with the custom factory and a logger typed to
        /// ManagerClient.
        /// </summary>
        public static ITecnoSpeedManagerClient CreateClient(ManagerSettings settings)
        {
            return new TecnoSpeedManagerClient(settings, new CustomHttpClientFactory(), new CustomNullLogger<ManagerClient>());
        }
    }
}
