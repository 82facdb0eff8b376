/*
 * JSON POST request, authenticated with a bearer token, that carries a client id and a refresh
 * token for IIfoodGatewayService.RefreshTokenIfoodAsync; both values are stored unchecked.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.IfoodGateway
{
    public class RefreshTokenIfoodRequest 
        : Request
    {
        public string ClientId { get; set; }
        public string RefreshToken { get; set; }

        public RefreshTokenIfoodRequest(string accessToken, string clienteId, string refreshToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);
            ClientId = clienteId;
            RefreshToken = refreshToken;
        }
    }
}
