/*
 * Constructs a service that keeps a logger, an iFood service and an Open Delivery logistics
 * service exactly as they are passed in. It also keeps a shipping repository that it requests from
 * the repository factory during construction.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.OpenDelivery;

namespace DeliveryIntegration.Service
{
    public class ShippingOrderService : IShippingOrderService
    {
        private readonly ILogger _logger;
        private readonly IOrderShippingRepositorio _orderShippingRepositorio;
        private readonly IIfoodService _ifoodService;
        private readonly IOpenDeliveryLogisticsService _openDeliveryLogisticsService;

        public ShippingOrderService(ILogger logger, IDHRepositoryFactory repFactory,
            IIfoodService ifoodService,
            IOpenDeliveryLogisticsService openDeliveryLogisticsService)
        {
            _logger = logger;
            _ifoodService = ifoodService;
            _openDeliveryLogisticsService = openDeliveryLogisticsService;
            // The repository is not passed in like the other dependencies but comes from the
            // factory call, the same way ShippingOrderDataService obtains its repository.
            _orderShippingRepositorio = repFactory.CreateOrderShippingRepositorio();
        }
    }
}
