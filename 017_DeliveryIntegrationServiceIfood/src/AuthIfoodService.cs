/*
 * Builds the OAuth requests for the merchant API's authentication endpoints and passes each one to
 * the inherited SendAsync. SendAsync posts the request through the shared client and returns the
 * status and body in a SendResult. UserCode sends only the client id. TokenAuthorization and
 * TokenRefresh both post to the same token path and differ in their grantType value and in their
 * extra fields. No bearer token is set on any of these requests, so they call SendAsync directly
 * instead of going through ReturnObjectAsync.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood.Interfaces;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public class AuthIfoodService : BaseIfoodService, IAuthIfoodService
    {
        public AuthIfoodService(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Posts the client id as the only form field. The response body comes back unparsed in
        /// SendResult.Content, and a non-success status is returned rather than thrown.
        /// </summary>
        public async Task<SendResult> UserCode(string clientId)
        {
            using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "authentication/v1.0/oauth/userCode");
            request.Headers.Add("ContentType", "multipart/form-data");

            request.Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("clientId", clientId),
            });

            return await SendAsync(request);
        }

        /// <summary>
        /// The grantType value authorization_code selects the code exchange on the shared token
        /// path. The authorization code and its verifier are sent together as form fields.
        /// </summary>
        public async Task<SendResult> TokenAuthorization(string clientId, string clientSecret, string authorizationCode, string authorizationCodeVerifier)
        {
            using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "authentication/v1.0/oauth/token");
            request.Headers.Add("ContentType", "multipart/form-data");

            request.Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grantType", "authorization_code"),
                new KeyValuePair<string, string>("clientId", clientId),
                new KeyValuePair<string, string>("clientSecret", clientSecret),
                new KeyValuePair<string, string>("authorizationCode", authorizationCode),
                new KeyValuePair<string, string>("authorizationCodeVerifier", authorizationCodeVerifier)
            });

            // The using declaration disposes the request at the end of the method, so disposal
            // happens only after the awaited send has finished.
            return await SendAsync(request);
        }

        /// <summary>
        /// Same token path as TokenAuthorization, but with grantType refresh_token and a
        /// refreshToken field in place of the code and verifier.
        /// </summary>
        public async Task<SendResult> TokenRefresh(string clientId, string clientSecret, string refreshToken)
        {
            using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "authentication/v1.0/oauth/token");
            request.Headers.Add("ContentType", "multipart/form-data");

            request.Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grantType", "refresh_token"),
                new KeyValuePair<string, string>("clientId", clientId),
                new KeyValuePair<string, string>("clientSecret", clientSecret),
                new KeyValuePair<string, string>("refreshToken", refreshToken)
            });

            return await SendAsync(request);
        }
    }
}
