/*
 * Factory contract with a parameterless Initialize and three Create methods, each returning one
 * data-service interface.
 */
using DeliveryIntegration.Domain.Interfaces.Services;

namespace DeliveryIntegration.Domain.Interfaces
{
    public interface IDHDataFactory
    {
        void Initialize(); 

        IAppSettingsService CreateAppSettingsService();
        IIntegrationOrderDataService CreateIntegrationOrderDataService();
        IShippingOrderDataService CreateShippingOrderDataService();
    }
}
