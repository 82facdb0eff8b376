/*
 * Bundles a ManagerService and a TecnoSpeedManagerService that share one settings object, HTTP
 * client factory and logger, and exposes them next to those settings. It can be built through
 * options binding, directly, or through CreateClient, which supplies the custom factory and logger
 * types. The initOptions callback reaches only ManagerService.
 */
using Consumer.Core.Providers.Customizations;
using Consumer.Manager.Provider.Services;
using Consumer.Providers.Application.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Net.Http;

namespace Consumer.Manager.Provider
{
    public class ManagerClient : IManagerClient
    {
        public ManagerSettings Settings { get; private set; }

        public IManagerService Manager { get; private set; }

        public ITecnoSpeedManagerService TecnoSpeedManager { get; private set; }

        /// <summary>
        /// Reads settings.Value once and chains to the other constructor, so both services keep
        /// that one object rather than the snapshot.
        /// </summary>
        public ManagerClient(IOptionsSnapshot<ManagerSettings> settings, IHttpClientFactory clientFactory, ILogger<ManagerClient> logger, Action<IBaseService> initOptions = null) : this(settings.Value, clientFactory, logger, initOptions)
        {
        }

        public ManagerClient(ManagerSettings settings, IHttpClientFactory clientFactory, ILogger<ManagerClient> logger, Action<IBaseService> initOptions = null)
        {
            Settings = settings;

            Manager = new ManagerService(settings, clientFactory, logger, initOptions);

            TecnoSpeedManager = new TecnoSpeedManagerService(settings, clientFactory, logger);
        }

        public static IManagerClient CreateClient(ManagerSettings settings, Action<IBaseService> initOptions = null)
        {
            return new ManagerClient(settings, new CustomHttpClientFactory(), new CustomNullLogger<ManagerClient>(), initOptions);
        }
    }
}
