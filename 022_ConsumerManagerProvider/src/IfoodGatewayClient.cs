/*
 * Wraps an IfoodGatewayService built from the given settings, HTTP client factory and logger, and
 * exposes it next to those settings. CreateClient builds one without dependency injection.
 */
using Consumer.Core.Providers.Customizations;
using Consumer.Manager.Provider.Services;
using Microsoft.Extensions.Logging;
using System.Net.Http;

namespace Consumer.Manager.Provider
{
    public class IfoodGatewayClient : IIfoodGatewayClient
    {
        public ManagerSettings Settings { get; private set; }

        public IIfoodGatewayService IfoodGateway { get; private set; }

        /// <summary>
        /// The logger is typed to ManagerClient, so entries written through it use that category.
        /// </summary>
        public IfoodGatewayClient(ManagerSettings settings, IHttpClientFactory clientFactory, ILogger<ManagerClient> logger)
        {
            Settings = settings;

            IfoodGateway = new IfoodGatewayService(settings, clientFactory, logger);
        }

        public static IIfoodGatewayClient CreateClient(ManagerSettings settings)
        {
            return new IfoodGatewayClient(settings, new CustomHttpClientFactory(), new CustomNullLogger<ManagerClient>());
        }
    }
}
