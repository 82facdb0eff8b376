/*
 * Bundles the two delivery-hub services and builds both from the same logger and factory in the
 * constructor. The properties can be set only from inside the class, so they keep the constructed
 * instances.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Service;

namespace Consumer.Services.PedidoOnline
{
    public class BlocoDH
    {
        public DeliveryHubService DeliveryHub { get; private set; }
        public DeliveryHubDataService DeliveryHubData { get; private set; }

        public BlocoDH(ILogger logger, DeliveryIntegration.Service.IDHServiceFactory factory)
        {
            DeliveryHub = new DeliveryHubService(logger, factory);
            DeliveryHubData = new DeliveryHubDataService(logger, factory);
        }
    }
}
