using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Models.OpenDelivery;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Builds the Open Delivery order detail of a staged order from the POS tables.
    /// </summary>
    public interface IOpenDeliveryDataService
    {
        SingleResponse<OrderDetail> GetOrderDetail(short providerID, string originalID);
    }
}
