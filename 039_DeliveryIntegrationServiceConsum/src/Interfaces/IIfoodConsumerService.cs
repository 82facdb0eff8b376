/*
 * iFood API consumer over IBaseConsumerService. It trades an authorization code and its verifier
 * for tokens, refreshes them, and sends an on-demand log, each call with the Consumer token.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Consumer.Models.Response;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer.Interfaces
{
    public interface IIfoodConsumerService : IBaseConsumerService
    {
        Task<IfoodTokenResponse> TokenAuthorization(string tokenConsumer, string clientId, string authorizationCode, string authorizationCodeVerifier);
        Task<IfoodTokenResponse> TokenRefresh(string tokenConsumer, string clientId, string refreshToken);
        Task LogSobDemanda(string tokenConsumer, LogSobDemandaModel log);
    }
}
