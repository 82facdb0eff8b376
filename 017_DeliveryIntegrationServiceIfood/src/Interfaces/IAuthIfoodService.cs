using DeliveryIntegration.Domain.Models;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// Authentication.
    /// 
    /// Este endpoint é utilizado para consumir as APIs publicadas pelo iFood.
    /// </summary>
    /// <seealso cref="DeliveryIntegration.Domain.Ifood.Interfaces.IBaseIfoodService" />
    public interface IAuthIfoodService
    {
        /// <summary>
        /// Método utilizado para obter o código de usuário.
        /// O token de acesso é a credencial que os clientes precisam apresentar no cabeçalho Authorization
        /// para acessar as APIs da plataforma de negócios.
        /// Para obter este token de acesso, os clientes devem chamar o endpoint authentication.
        /// </summary>
        /// <param name="clientId">Identificador do cliente.</param>
        /// <returns>Retorna o código de usuário.</returns>
        /// <response code="200">Success</response>
        Task<SendResult> UserCode(string clientId);
        /// <summary>
        /// Exchanges the authorization code and its verifier for an access token; the verifier must
        /// match the one used when the code was requested.
        /// </summary>
        Task<SendResult> TokenAuthorization(string clientId, string clientSecret, string authorizationCode, string authorizationCodeVerifier);
        /// <summary>
        /// Issues a new access token from a refresh token, so callers can keep a session without
        /// repeating the authorization step.
        /// </summary>
        Task<SendResult> TokenRefresh(string clientId, string clientSecret, string refreshToken);
    }
}
