using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.OrderIntegrationHub.Models.Events;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.OrderIntegrationHub
{
    /// <summary>
    /// The vendor's order hub, which collects marketplace events per provider and store.
    /// </summary>
    public interface IOrderIntegrationApiService
    {
        Task<SendResult> GetEventsAsync(GetEventsParam param);
        Task<SendResult> ConfirmEventAsync(ConfirmEventParam param);
    }
}
