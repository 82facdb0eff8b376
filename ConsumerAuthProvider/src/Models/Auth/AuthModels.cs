/*
 * Request and response bodies for the authentication API. Both requests set POST and JSON in their
 * constructors, so callers supply only the credentials or the refresh token. The response carries
 * the token pair plus the sent request as JSON, which JsonIgnore keeps out of System.Text.Json
 * serialization of the response.
 */
using System.Text.Json.Serialization;
using Consumer.Providers.Application.Models;

namespace Consumer.Auth.Provider.Models.Auth
{
    public class AuthenticateCredentialsRequest : Request
    {
        public AuthenticateCredentialsRequest(string user, string password)
        {
            Method = RequestMethod.Post;
            ContentType = ContentType.Json;
            User = user;
            Password = password;
        }

        /// <summary>
        /// Chains to the two-argument constructor so method and content type are set in one place,
        /// then adds the code; without this overload Code stays null.
        /// </summary>
        public AuthenticateCredentialsRequest(string user, string password, int code)
            : this(user, password)
        {
            Code = code;
        }

        public string User { get; set; }

        public string Password { get; set; }

        public int? Code { get; set; }
    }

    public class RefreshCredentialsRequest : Request
    {
        public RefreshCredentialsRequest(string refreshToken)
        {
            Method = RequestMethod.Post;
            ContentType = ContentType.Json;
            RefreshToken = refreshToken;
        }

        public string RefreshToken { get; set; }
    }

    public class AuthResponse : Response
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>
        /// JSON enviado (com as credenciais): só é registrado com o depurador ligado.
        /// </summary>
        [JsonIgnore]
        public string JsonRequest { get; set; }
    }
}
