using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Service;
using DeliveryIntegration.Service.Displays;
using DeliveryIntegration.Service.Dispositivos;
using DeliveryIntegration.Service.Escalas;
using DeliveryIntegration.Service.Fidelidades;
using DeliveryIntegration.Service.Impressoes;
using DeliveryIntegration.Service.Itens;
using DeliveryIntegration.Service.Maquinas;
using DeliveryIntegration.Service.Merchants;
using DeliveryIntegration.Service.Pedidos;

namespace Consumer.Services.PedidoOnline
{
    /// <summary>
    /// Groups the two delivery hub services. Both are created from the same logger and factory.
    /// </summary>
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
