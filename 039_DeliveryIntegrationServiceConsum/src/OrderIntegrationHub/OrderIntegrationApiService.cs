using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Consumer;
using DeliveryIntegration.Service.OrderIntegrationHub.Models.Events;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.OrderIntegrationHub
{
    /// <summary>
    /// HTTP client of the order hub (OrderIntegrationEnvironment): each call is a POST of its parameters as
    /// JSON with the Consumer token (ConsumerSettingsModel.GetAccessTokenCallback) as bearer. The status and
    /// body come back as they are, an error status included.
    /// </summary>
    public class OrderIntegrationApiService : IOrderIntegrationApiService
    {
        private readonly IWebRequestService srvRequest;
        private readonly ConsumerSettingsModel settings;

        public OrderIntegrationApiService(IWebRequestService srvRequest, ConsumerSettingsModel settings)
        {
            this.srvRequest = srvRequest;
            this.settings = settings;
        }

        public Task<SendResult> GetEventsAsync(GetEventsParam param) => EnviarAsync("/api/v1/Events/GetEvents", param);

        public Task<SendResult> ConfirmEventAsync(ConfirmEventParam param) => EnviarAsync("/api/v1/Events/ConfirmEvent", param);

        private async Task<SendResult> EnviarAsync(string rota, object param)
        {
            var token = settings?.GetAccessTokenCallback == null ? null : await settings.GetAccessTokenCallback();

            using (var request = new HttpRequestMessage(HttpMethod.Post, OrderIntegrationEnvironment.GetUrl(settings) + rota))
            {
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Add("authorization", $"Bearer {token}");
                request.Content = new StringContent(param.SerializeToString(true), Encoding.UTF8, "application/json");

                return await srvRequest.SendAsync(request);
            }
        }
    }
}
