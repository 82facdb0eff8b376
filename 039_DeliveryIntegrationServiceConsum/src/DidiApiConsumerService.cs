/*
 * Calls the order integration hub's Didi endpoints for store binding, authorization, refresh and
 * token retrieval, sending the Consumer bearer token. Absolute URLs are built on the host that
 * OrderIntegrationEnvironment chooses. Every request goes through Send, so a non-success status
 * arrives as a ConsumerApiException. BindStoreAsync and GetTokenAsync catch exceptions from the
 * request, log them and return null; TokenAuthorizationAsync and TokenRefreshAsync let them reach
 * the caller.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Consumer.Interfaces;
using DeliveryIntegration.Service.Consumer.Models.Didi;
using DeliveryIntegration.Service.Consumer.Models.Didi.Auth;
using DeliveryIntegration.Service.Consumer.Models.Didi.Store;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer
{
    public class DidiApiConsumerService : BaseConsumerService, IDidiApiConsumerService
    {
        string urlBase;
        public ILogger Logger { get; set; }

        public DidiApiConsumerService(ILogger logger, ConsumerSettingsModel settings)
            : base()
        {
            Logger = logger;
            // Absolute URLs built on this host take precedence over the shared client's base
            // address.
            urlBase = OrderIntegrationEnvironment.GetUrl(settings);
        }

        public async Task<DidiBindResponse> BindStoreAsync(string tokenConsumer, DidiBindRequest bindRequest)
        {
            DidiBindResponse result = null;
            var url = urlBase + "/api/v1/DidiStore/Bind";
            var jsonBindRequest = bindRequest.SerializeToString(true);

            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Headers.Add("contentType", "application/json");
                request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
                request.Content = new StringContent(jsonBindRequest, Encoding.UTF8, "application/json");

                // A failure status throws here and is logged by the catch below, so a null result
                // covers both transport errors and refusals.
                var response = await Send(request);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    result = content.DeserializeToObject<DidiBindResponse>();
                }
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }

            return result;
        }

        public async Task<DidiTokenResponse> TokenAuthorizationAsync(string tokenConsumer, string clientId, string appShopId)
        {
            // clientId goes in the query string as customerID, and the body carries only
            // appShopId.
            var url = urlBase + $"/api/v1/DidiAuth/Authorize?customerID={clientId}";
            var tokenSettings = new { appShopId };

            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Add("contentType", "application/json");
            request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
            var jsonTokenSettings = tokenSettings.SerializeToString(true);
            request.Content = new StringContent(jsonTokenSettings, Encoding.UTF8, "application/json");

            // Unlike BindStoreAsync, nothing is caught here, so a ConsumerApiException from Send
            // reaches the caller with the hub's status and body.
            var response = await Send(request);
            var content = await response.Content.ReadAsStringAsync();
            var tokenResponse = content.DeserializeToObject<DidiTokenResponse>();
            return tokenResponse;
        }

        /// <summary>
        /// Same shape as TokenAuthorizationAsync but sent as PUT to Refresh. The response body is
        /// not read, so finishing without an exception is the only sign of success.
        /// </summary>
        public async Task TokenRefreshAsync(string tokenConsumer, string clientId, string appShopId)
        {
            var url = urlBase + $"/api/v1/DidiAuth/Refresh?customerID={clientId}";
            var tokenSettings = new { appShopId };

            using var request = new HttpRequestMessage(HttpMethod.Put, url);
            request.Headers.Add("contentType", "application/json");
            request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
            var jsonTokenSettings = tokenSettings.SerializeToString(true);
            request.Content = new StringContent(jsonTokenSettings, Encoding.UTF8, "application/json");

            await Send(request);
        }
        public async Task<DidiToken> GetTokenAsync(string tokenConsumer)
        {
            DidiToken result = null;
            var url = urlBase + "/api/v1/DidiToken/GetToken";

            try
            {
                // This request has no body; it carries only the bearer header.
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Headers.Add("contentType", "application/json");
                request.Headers.Add("authorization", $"Bearer {tokenConsumer}");

                var response = await Send(request);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    result = content.DeserializeToObject<DidiToken>();
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including non-success statuses raised by Send, are logged and turned
                // into a null result.
                Logger?.WriteException(ex);
            }

            return result;
        }
    }
}
