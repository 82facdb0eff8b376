/*
 * Sends a merchant list to the onboarding endpoint of the remote API. The list is serialized to
 * JSON and posted, and the token is passed to AddBearerToken on the request instead of going into
 * the query string as in the menu and order GET calls. The SendResult comes back unchecked.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using DeliveryIntegration.Service.Didi.Models.Onboard;
using DeliveryIntegration.Service.OrderIntegrationHub.Models.Shared;
using System;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public class ApiOnboardDidiService : IApiOnboardDidiService
    {
        /// <summary>
        /// Shares the host logic of ApiOrderDidiService, so a configured ApiUrl redirects
        /// onboarding too.
        /// </summary>
        private static string baseUrl => ApiOrderDidiService.baseUrl;

        private IWebRequestService srvRequest;

        public bool WriteLog { get; set; }
        public ILogger Logger { get; set; }

        public ApiOnboardDidiService(IWebRequestService srvRequest)
        {
            this.srvRequest = srvRequest;
        }

        public async Task<SendResult> SendDataAsync(string token, MerchantList list)
        {
            SendResult result = null;

            string json = list.SerializeToString(true);
            string url = $"{baseUrl}/v4/onboard/merchants";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.AddBearerToken(token);
                request.Content = ApiServiceExtensions.CreateJsonContent(json);
                // The request is disposed only after this awaited send has finished.
                result = await srvRequest.SendAsync(request);
            }

            return result;
        }
    }
}
