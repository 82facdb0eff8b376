/*
 * Calls the order integration hub's Keeta endpoints for app info, access-token authorization and
 * token refresh, and also builds the authorization redirect URL. Each call wraps its outcome in a
 * SingleResponse: the model or raw text on success, or the caught exception on failure, so
 * failures come back as values and are not thrown. Non-success statuses become a
 * ConsumerApiException inside Send, which is logged and then wrapped the same way.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Consumer.Interfaces;
using DeliveryIntegration.Service.Consumer.Models.Keeta.Auth;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer
{
    public class KeetaApiConsumerService : BaseConsumerService, IKeetaApiConsumerService
    {
        string urlBase;
        public ILogger Logger { get; set; }

        public KeetaApiConsumerService(ILogger logger, ConsumerSettingsModel settings)
            : base()
        {
            Logger = logger;
            urlBase = OrderIntegrationEnvironment.GetUrl(settings);
        }

        /// <summary>
        /// Only joins the host chosen at construction to the redirect path; no HTTP call is made.
        /// </summary>
        public string GetAuthorizationRedirectUrl()
        {
            return urlBase + "/api/v1/KeetaAuthEvent/Redirect";
        }

        public async Task<SingleResponse<string>> GetAppInfoAsync(string tokenConsumer)
        {
            SingleResponse<string> result;
            var url = urlBase + "/api/v1/KeetaAuth/GetInfo";
            try
            {
                string model = null;
                // The request is disposed when this block ends, before the result is built; by
                // then the response text is already read into model.
                using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    request.Headers.Add("contentType", "application/json");
                    request.Headers.Add("authorization", $"Bearer {tokenConsumer}");

                    var response = await Send(request);

                    if (response.IsSuccessStatusCode)
                        model = await response.Content.ReadAsStringAsync();
                }
                // The raw response text is handed back as it came, without deserializing it.
                result = new SingleResponse<string>(model);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // The failure is returned inside the response instead of being rethrown.
                result = new SingleResponse<string>(ex);
            }

            return result;
        }

        public async Task<SingleResponse<KeetaToken>> GetAccessTokenAsync(string tokenConsumer, string clientId, KeetaAuthorizationTokenSettings settings)
        {
            SingleResponse<KeetaToken> result;
            // clientId goes in the query string as customerID, and the settings object becomes the
            // JSON body.
            var url = urlBase + $"/api/v1/KeetaAuth/Authorize?customerID={clientId}";
            try
            {
                KeetaToken model = null;
                using (var request = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    request.Headers.Add("contentType", "application/json");
                    request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
                    var json = settings.SerializeToString(true);
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await Send(request);
                    if (response.IsSuccessStatusCode)
                    {
                        var stg = await response.Content.ReadAsStringAsync();
                        model = stg.DeserializeToObject<KeetaToken>();
                    }
                }
                // model can still be null here if the body deserializes to null; it is wrapped the
                // same way as a filled model.
                result = new SingleResponse<KeetaToken>(model);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                result = new SingleResponse<KeetaToken>(ex);
            }

            return result;
        }

        /// <summary>
        /// Works like GetAccessTokenAsync, but sends a PUT to Refresh with the refresh settings as
        /// the body and returns the renewed token in the same wrapper.
        /// </summary>
        public async Task<SingleResponse<KeetaToken>> GetRefreshTokenAsync(string tokenConsumer, string clientId, KeetaRefreshTokenSettings settings)
        {
            SingleResponse<KeetaToken> result;
            var url = urlBase + $"/api/v1/KeetaAuth/Refresh?customerID={clientId}";

            try
            {
                KeetaToken model = null;
                using (var request = new HttpRequestMessage(HttpMethod.Put, url))
                {
                    request.Headers.Add("contentType", "application/json");
                    request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
                    var json = settings.SerializeToString(true);
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await Send(request);
                    if (response.IsSuccessStatusCode)
                    {
                        var stg = await response.Content.ReadAsStringAsync();
                        model = stg.DeserializeToObject<KeetaToken>();
                    }
                }
                result = new SingleResponse<KeetaToken>(model);
            }
            catch (Exception ex)
            {
                // Logged before wrapping, so the failure is recorded even if the caller never
                // looks at the returned error.
                Logger?.WriteException(ex);
                result = new SingleResponse<KeetaToken>(ex);
            }

            return result;
        }
    }
}
