/*
 * Requests an auth token from the provider and refreshes it. Both methods send a GET with app id,
 * secret and shop id as query parameters and return the request service's SendResult. The two
 * requests are identical apart from their path.
 */
using DeliveryIntegration.Domain.Interfaces.Services;
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Didi.Models;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public class AuthDidiService : IAuthDidiService
    {
        private IWebRequestService requestService;
        public bool WriteLog { get; set; }
        public ILogger Logger { get; set; }
        public AuthDidiService(IWebRequestService requestService)
        {
            this.requestService = requestService;
        }

        public async Task<SendResult> TokenAuthorization(AuthRequestParams parameters)
        {
            // The path has no host and no leading slash.
            string url = "v1/auth/authtoken/get";
            string query = $"?app_id={parameters.app_id}&app_secret={parameters.app_secret}&app_shop_id={parameters.app_shop_id}";
            using (var request = new HttpRequestMessage(HttpMethod.Get, url + query))
            {
                request.Headers.Add("Accept", "application/json");
                // Content-Type is a content header, so Headers.Add would throw here;
                // TryAddWithoutValidation puts it on the request headers without that check.
                request.Headers.TryAddWithoutValidation("Content-Type", "application/json");
                return await requestService.SendAsync(request);
            }
        }


        public async Task<SendResult> TokenRefresh(AuthRequestParams parameters)
        {
            // Refresh differs from authorization only in this path, and it still sends the secret
            // in the query.
            string url = "v1/auth/authtoken/refresh";
            string query = $"?app_id={parameters.app_id}&app_secret={parameters.app_secret}&app_shop_id={parameters.app_shop_id}";
            using (var request = new HttpRequestMessage(HttpMethod.Get, url + query))
            {
                request.Headers.Add("Accept", "application/json");
                request.Headers.TryAddWithoutValidation("Content-Type", "application/json");
                return await requestService.SendAsync(request);
            }
        }
    }
}
