/*
 * Calls the iFood gateway for token authorization, token refresh and on-demand log upload. The
 * paths are relative and resolve against the shared client's base address from
 * BaseConsumerService, which is ApiUrl or the default gateway. Each call posts a JSON body with
 * the Consumer bearer token, and a non-success status throws ConsumerApiException from Send, which
 * is not caught here.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Consumer.Interfaces;
using DeliveryIntegration.Service.Consumer.Models.Response;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer
{
    public class IfoodConsumerService : BaseConsumerService, IIfoodConsumerService
    {
        public IfoodConsumerService()
            : base()
        {

        }

        public async Task<IfoodTokenResponse> TokenAuthorization(string tokenConsumer, string clientId, string authorizationCode, string authorizationCodeVerifier)
        {
            // "authorization" is a relative path, so it depends on the base address ending in a
            // slash, which GetInstance ensures.
            using var request = new HttpRequestMessage(HttpMethod.Post, "authorization");
            request.Headers.Add("contentType", "application/json");
            request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
            // The anonymous object gives the body three properties named after the arguments.
            var data = new { clientId, authorizationCode, authorizationCodeVerifier };
            var json = data.SerializeToString(true);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await Send(request);
            var content = await response.Content.ReadAsStringAsync();
            var iFoodResponse = content.DeserializeToObject<IfoodTokenResponse>();
            return iFoodResponse;
        }

        public async Task<IfoodTokenResponse> TokenRefresh(string tokenConsumer, string clientId, string refreshToken)
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, "refresh");
            request.Headers.Add("contentType", "application/json");
            request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
            var data = new { clientId, refreshToken };
            var json = data.SerializeToString(true);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await Send(request);
            var content = await response.Content?.ReadAsStringAsync();
            // An empty body on a successful refresh returns null instead of being deserialized.
            if (!string.IsNullOrEmpty(content))
            {
                var iFoodResponse = content.DeserializeToObject<IfoodTokenResponse>();
                return iFoodResponse;
            }
            return null;
        }

        /// <summary>
        /// Returns nothing to the caller. The serialized log model is the body, and the response
        /// text is only passed to DeserializeToObject.
        /// </summary>
        public async Task LogSobDemanda(string tokenConsumer, LogSobDemandaModel log)
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, "logsobdemanda");
            request.Headers.Add("contentType", "application/json");
            request.Headers.Add("authorization", $"Bearer {tokenConsumer}");
            request.Content = new StringContent(log.SerializeToString(true), Encoding.UTF8, "application/json");

            var response = await Send(request);
            var json = await response.Content?.ReadAsStringAsync();

            json.DeserializeToObject<IfoodTokenResponse>(true);
        }
    }
}
