/*
 * Builds one facade over seven service objects, each of which talks to a separate remote API area.
 * Both constructors end on the same path: the options-based one reads the settings value and
 * delegates, and the second constructor gives every service the same settings, client factory,
 * logger and initOptions callback. The static CreateClient does the same wiring when no dependency
 * container is in use.
 */
using System;
using System.Net.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Consumer.Core.Providers.Customizations;
using Consumer.Providers.Application.Services;
using MeldaNia.Provider.Services;

namespace MeldaNia.Provider
{
    public class MeldaNiaClient : IMeldaNiaClient
    {
        public MeldaNiaSettings Settings { get; private set; }        
        public IBenefitsService Benefits { get; private set; }
        public ICatalogService Catalog { get; private set; }
        public ILogisticsService Logistics { get; private set; }
        public IMerchantsService Merchants { get; private set; }
        public IPollingService Polling { get; private set; }
        public ISalesService Sales { get; private set; }
        public IMeldaNiaService MeldaNia { get; private set; }

        public MeldaNiaClient(IOptionsSnapshot<MeldaNiaSettings> settings, IHttpClientFactory clientFactory, ILogger<MeldaNiaClient> logger, Action<IBaseService> initOptions = null)
        : this(settings.Value, clientFactory, logger, initOptions)
        {
           
        }
        
        public MeldaNiaClient(MeldaNiaSettings settings, IHttpClientFactory clientFactory, ILogger<MeldaNiaClient> logger, Action<IBaseService> initOptions = null)
        {
            Settings = settings;
            // The logger is typed for MeldaNiaClient, so entries written through it by every
            // service share that category.
            Benefits = new BenefitsService(settings, clientFactory, logger, initOptions);
            Catalog = new CatalogService(settings, clientFactory, logger, initOptions);
            Logistics = new LogisticsService(settings, clientFactory, logger, initOptions);
            Merchants = new MerchantsService(settings, clientFactory, logger, initOptions);
            Polling = new PollingService(settings, clientFactory, logger, initOptions);
            Sales = new SalesService(settings, clientFactory, logger, initOptions);
            MeldaNia = new MeldaNiaService(settings, clientFactory, logger, initOptions);
        }
        
        public static IMeldaNiaClient CreateClient(MeldaNiaSettings settings, Action<IBaseService> initOptions = null)
        {
            // Supplies its own factory and logger instances in place of injected ones.
            return new MeldaNiaClient(settings, new CustomHttpClientFactory(), new CustomNullLogger<MeldaNiaClient>(), initOptions);
        }
    }
}
