/*
 * Looks up the shipping record of an order by its order id. The query goes to a shipping
 * repository, which the repository factory creates once when the service is constructed and which
 * every later lookup reuses.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
namespace DeliveryIntegration.Service
{
    public class ShippingOrderDataService : IShippingOrderDataService
    {
        private readonly ILogger _logger;
        private readonly IOrderShippingRepositorio _orderShippingRepositorio;

        public ShippingOrderDataService(ILogger logger, IDHRepositoryFactory repFactory)
        {
            _logger = logger;
            _orderShippingRepositorio = repFactory.CreateOrderShippingRepositorio();
        }

        public OrderShipping SelectPorPedido(int idPedido)
        {
            // The repository's result for this id is returned as is, with no check, mapping or
            // logging here.
            return _orderShippingRepositorio.SelectPorPedido(idPedido);
        }
    }
}
