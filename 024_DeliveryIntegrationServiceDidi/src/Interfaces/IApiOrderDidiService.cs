/*
 * Declares the order calls: fetching events by appShopId, acknowledging an event, and getting
 * details or changing status by a BigInteger order id with a token. All of them return SendResult.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Didi.Models;
using System.Numerics;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IApiOrderDidiService
    {
        Task<SendResult> GetEventsAsync(string appShopId);
        Task<SendResult> AcknowledgeEvent(Domain.Models.Responses.NewEventsResponse newEvent);
        Task<SendResult> GetOrderDetailsAsync(string token, BigInteger orderId);
        Task<SendResult> ChangeOrderStatusAsync(string token, BigInteger orderId, ChangeStatusParam param);
    }
}
