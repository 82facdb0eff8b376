using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Service.Ifood.Interfaces;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// Creates the DeliveryHub services for the POS; Initialize runs before any Create call.
    /// </summary>
    public interface IDHServiceFactory : IDHDataFactory
    {
        CustomApiProvider CustomApiProvider { get; }

        IIntegrationOrderService CreateIntegrationOrderService();
        IIfoodService CreateIfoodService();
        IIntegrationMerchantService CreateIntegrationMerchantService();
        IShippingOrderService CreateShippingOrderService();
        IIntegrationReviewsService CreateIntegrationReviewsService();
    }
}
