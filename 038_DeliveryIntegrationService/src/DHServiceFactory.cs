/*
 * Wires the delivery service graph by hand. Every public Create method builds a new object graph
 * on each call. Nothing is shared between calls except the logger, repository factory and
 * parameters held in the fields. Marketplace services (iFood, 99Food, custom API) are built first
 * and then passed into the integration services. Settings and CustomApiProvider are read through a
 * null-conditional on _param, so a null FactoryParam yields null values instead of an exception
 * here.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Service.Consumer;
using DeliveryIntegration.Service.ConsumerService;
using DeliveryIntegration.Service.CustomApi.Services;
using DeliveryIntegration.Service.Didi;
using DeliveryIntegration.Service.Didi.Services;
using DeliveryIntegration.Service.Ifood;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.OrderIntegrationHub;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// Creates the DeliveryHub services over the repositories of one repository factory, with the host's
    /// settings (FactoryParam). Keeta and OpenDelivery have no client here: their services are passed as null.
    /// </summary>
    public class DHServiceFactory : IDHServiceFactory
    {
        private readonly ILogger _logger;
        private readonly IDHRepositoryFactory _repFactory;
        private readonly FactoryParam _param;

        public DHServiceFactory(ILogger logger, IDHRepositoryFactory repFactory, FactoryParam param)
        {
            _logger = logger;
            _repFactory = repFactory;
            _param = param;
        }

        /// <summary>
        /// Null when _param is null or names no custom API; CriarCustomApiService returns no
        /// service in that case.
        /// </summary>
        public CustomApiProvider CustomApiProvider => _param?.CustomApi;

        private ConsumerSettingsModel Settings => _param?.ConsumerSettings;

        /// <summary>
        /// Only forwards to the repository factory that every data service built below reads
        /// through.
        /// </summary>
        public void Initialize()
        {
            _repFactory.Initialize();
        }

        public IAppSettingsService CreateAppSettingsService() => new AppSettingsService(_logger, _repFactory);

        public IIntegrationOrderDataService CreateIntegrationOrderDataService() => new IntegrationOrderDataService(_logger, _repFactory);

        public IShippingOrderDataService CreateShippingOrderDataService() => new ShippingOrderDataService(_logger, _repFactory);

        public IIntegrationOrderService CreateIntegrationOrderService()
        {
            // Each call builds new iFood, 99Food and custom API services for this one
            // IntegrationOrderService.
            return new IntegrationOrderService(_logger, _repFactory, CreateIfoodService(), CriarOrderDidiService(), CriarCustomApiService(), null, null);
        }

        public IIfoodService CreateIfoodService()
        {
            // This one ConsumerDataService is passed both to OrderDataService and to IfoodService
            // itself, so both work through the same instance.
            var consumerData = new ConsumerDataService(_logger, _repFactory);
            return new IfoodService(_logger, _repFactory, Settings, CreateAppSettingsService(), new MerchantIfoodService(_logger), new AuthIfoodService(_logger),
                new OrderIfoodService(_logger), new CatalogIfoodService(_logger), new IfoodConsumerService(), new ShippingIfoodService(_logger),
                new OrderDataService(_logger, _repFactory, consumerData), new ReviewIfoodService(_logger), consumerData,
                new HandshakeIfoodService(_logger), new FinancialIfoodService(_logger));
        }

        public IIntegrationMerchantService CreateIntegrationMerchantService()
        {
            // The same DidiApiConsumerService feeds both StoreDidiService and its auth service.
            // ApiStoreDidiService instead gets a fresh web request service.
            var didiConsumer = new DidiApiConsumerService(_logger, Settings);
            var storeDidi = new StoreDidiService(_logger, didiConsumer, CriarAuthDidiService(didiConsumer), new ApiStoreDidiService(CriarWebRequestService()));
            return new IntegrationMerchantService(_logger, Settings, CreateIfoodService(), storeDidi, null, null);
        }

        public IShippingOrderService CreateShippingOrderService() => new ShippingOrderService(_logger, _repFactory, CreateIfoodService(), null);

        public IIntegrationReviewsService CreateIntegrationReviewsService() => new IntegrationReviewsService(_logger, CreateIfoodService());

        /// <summary>
        /// Besides creating the service, this assigns the static ApiOrderDidiService.ApiUrl, which
        /// every ApiOrderDidiService in the process shares. Each call, including those from the
        /// custom API and store paths, rewrites it with the current settings' URL, or null when
        /// Settings is null.
        /// </summary>
        private WebRequestService CriarWebRequestService()
        {
            // Os clientes da 99Food usam o endereço das configurações (ConsumerSettingsModel.DidiApiUrl).
            ApiOrderDidiService.ApiUrl = Settings?.DidiApiUrl;
            return new WebRequestService() { Logger = _logger };
        }

        /// <summary>
        /// Each call builds a separate AuthDidiService2 with a new AppSettingsService.
        /// </summary>
        private AuthDidiService2 CriarAuthDidiService(DidiApiConsumerService didiConsumer)
        {
            return new AuthDidiService2(_logger, Settings, CreateAppSettingsService(), didiConsumer);
        }

        private OrderDidiService CriarOrderDidiService()
        {
            // One webRequest instance serves both ApiOrderDidiService and
            // OrderIntegrationApiService.
            var webRequest = CriarWebRequestService();
            // consumerData is shared by OrderDataService and DidiDataService. The auth service
            // below gets its own DidiApiConsumerService.
            var consumerData = new ConsumerDataService(_logger, _repFactory);
            var apiOrder = new ApiOrderDidiService(webRequest, new OrderIntegrationApiService(webRequest, Settings));
            return new OrderDidiService(_logger, _repFactory, CriarAuthDidiService(new DidiApiConsumerService(_logger, Settings)), CreateAppSettingsService(), apiOrder,
                new OrderDataService(_logger, _repFactory, consumerData), new DidiDataService(_logger, _repFactory, consumerData));
        }

        /// <summary>
        /// Only when the host names a custom API provider (FactoryParam.CustomApi); otherwise none.
        /// </summary>
        private CustomApiService CriarCustomApiService()
        {
            if (CustomApiProvider == null)
                return null;

            // This OrderDataService gets its own ConsumerDataService, separate from the ones built
            // for iFood and 99Food.
            var orderData = new OrderDataService(_logger, _repFactory, new ConsumerDataService(_logger, _repFactory));
            var service = new CustomApiService(_logger, _repFactory, CreateAppSettingsService(), new ApiOrderCustomService(CriarWebRequestService()), orderData,
                new OpenDeliveryDataService(_logger, _repFactory));
            // The provider is set after construction, before the service is returned, so callers
            // only ever receive a service already bound to CustomApiProvider.
            service.SetProvider(CustomApiProvider);
            return service;
        }
    }
}
