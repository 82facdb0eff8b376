/*
 * Contract for the HTTP calls to the external order API: SetProvider must supply the endpoint
 * configuration before any call, and each method sends the given token as the API key and returns
 * the raw send result.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Domain.Models.OpenDelivery;
using DeliveryIntegration.Service.CustomApi.Models;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.CustomApi
{
  public interface IApiOrderCustomService
  {
    bool WriteLog { get; set; }
    ILogger Logger { get; set; }

    void SetProvider(DeliveryCustomApiConfig config);

    Task<SendResult> GetEventsAsync(string token);

    Task<SendResult> GetOrderDetailsAsync(string token, string orderId);

    Task<SendResult> ChangeOrderStatusAsync(string token, string orderId, ChangeStatusParam param);

    Task<SendResult> SendOrderDetailAsync(string token, OrderDetail detail);
  }
}
