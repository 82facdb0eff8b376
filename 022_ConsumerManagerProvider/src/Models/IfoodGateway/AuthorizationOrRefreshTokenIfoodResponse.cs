using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.IfoodGateway
{
    /// <summary>
    /// Tokens the gateway returns for an authorization or a refresh.
    /// </summary>
    public class AuthorizationOrRefreshTokenIfoodResponse : Response
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public int ExpiresIn { get; set; }
    }
}
