/*
 * Builds a JSON POST request, authenticated with a bearer token, that carries a client id, an
 * authorization code and its verifier for IIfoodGatewayService.AuthorizationTokenIfoodAsync.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.IfoodGateway
{
    public class AuthorizationTokenIfoodRequest 
        : Request
    {
        public string ClientId { get; set; }
        public string AuthorizationCode { get; set; }
        public string AuthorizationCodeVerifier { get; set; }

        /// <summary>
        /// The clienteId parameter feeds ClientId, and every argument is stored as given, with no
        /// check for null or empty.
        /// </summary>
        public AuthorizationTokenIfoodRequest(string accessToken, string clienteId, string authorizationCode, string authorizationCodeVerifier)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);

            ClientId = clienteId;
            AuthorizationCode = authorizationCode;
            AuthorizationCodeVerifier = authorizationCodeVerifier;
        }
    }
}
