/*
 * Handles order traffic along two routes. Event polling and acknowledgement go through the
 * injected order-integration hub service, tagged with the didi provider id and a merchant id.
 * Order details and status changes go straight to the platform host through IWebRequestService.
 * The static ApiUrl also sets the host for the menu and onboarding services, which read baseUrl
 * from here. Status changes are POSTs with an empty body, and all their data travels in the query
 * string.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using DeliveryIntegration.Service.Didi.Models;
using DeliveryIntegration.Service.OrderIntegrationHub;
using DeliveryIntegration.Service.OrderIntegrationHub.Models.Events;
using System;
using System.Net.Http;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public class ApiOrderDidiService : IApiOrderDidiService
    {
        /// <summary>
        /// Host of the 99Food API when the settings name one (ConsumerSettingsModel.DidiApiUrl, set by
        /// the factory); the store, menu and onboarding clients use the same host.
        /// </summary>
        public static string ApiUrl { get; set; }
        /// <summary>
        /// A null or empty ApiUrl falls back to the built-in host. Otherwise every trailing slash
        /// is trimmed, so a setting ending in "/" or "//" still gives single slashes when a path is
        /// appended.
        /// </summary>
        internal static string baseUrl => string.IsNullOrEmpty(ApiUrl) ? "https://openapi.99food.com" : ApiUrl.TrimEnd('/');
        /// <summary>
        /// Has no leading or trailing slash; the URL templates add both around it.
        /// </summary>
        private const string orderApi = "v1/order/order";

        private IWebRequestService srvRequest;
        /// <summary>
        /// Used only for events; GetEventsAsync and AcknowledgeEvent never contact the platform
        /// host directly.
        /// </summary>
        private IOrderIntegrationApiService srvOrderIntegration;

        public bool WriteLog { get; set; }
        public ILogger Logger { get; set; }

        public ApiOrderDidiService(IWebRequestService srvRequest, IOrderIntegrationApiService srvOrderIntegration)
        {
            this.srvRequest = srvRequest;
            this.srvOrderIntegration = srvOrderIntegration;
        }

        /// <summary>
        /// appShopId becomes the hub's merchant id, and the hub's SendResult is returned unchanged.
        /// </summary>
        public async Task<SendResult> GetEventsAsync(string appShopId)
        {
            var getEventsParam = new GetEventsParam
            {
                ProviderID = (int)OrderIntegrationHub.Models.Shared.ProviderEnum.didi,
                MerchantID = appShopId
            };

            var result = await srvOrderIntegration.GetEventsAsync(getEventsParam);
            return result;
        }

        /// <summary>
        /// The event's merchantId and id together tell the hub which didi event to mark as
        /// confirmed.
        /// </summary>
        public async Task<SendResult> AcknowledgeEvent(Domain.Models.Responses.NewEventsResponse newEvent)
        {
            var confirmEventsParam = new ConfirmEventParam
            {
                ProviderID = (int)OrderIntegrationHub.Models.Shared.ProviderEnum.didi,
                MerchantID = newEvent.merchantId,
                EventID = newEvent.id
            };
            var result = await srvOrderIntegration.ConfirmEventAsync(confirmEventsParam);
            return result;
        }

        public async Task<SendResult> GetOrderDetailsAsync(string token, BigInteger orderId)
        {
            SendResult result = null;

            // BigInteger interpolates as its full decimal digits, so order ids too large for long
            // still appear exactly in order_id.
            string url = $"{baseUrl}/{orderApi}/detail?auth_token={token}&order_id={orderId}";
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                result = await srvRequest.SendAsync(request);
            }

            return result;
        }

        public async Task<SendResult> ChangeOrderStatusAsync(string token, BigInteger orderId, ChangeStatusParam param)
        {
            SendResult result = null;

            var reason = new StringBuilder("");

            // Only a cancellation adds reason_id and reason; every other status sends just the
            // token and order id.
            if (param.Status == Domain.Enumerators.StatusOrderIntegration.Cancelled)
            {
                reason.Append($"&reason_id={param.ReasonId}&reason={param.Reason}");
            }

            // param.Url is the action path segment. Example: with "cancel" (what RetornaUrlStatus
            // gives for Cancelled), token T, order 42, reason id 3 and reason "x", the URL ends
            // "/v1/order/order/cancel?auth_token=T&order_id=42&reason_id=3&reason=x".
            string url = $"{baseUrl}/{orderApi}/{param.Url}?auth_token={token}&order_id={orderId}{reason.ToString()}";
            // The POST has no content; everything the endpoint needs is in the query string.
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                result = await srvRequest.SendAsync(request);
            }

            return result;
        }
    }
}
