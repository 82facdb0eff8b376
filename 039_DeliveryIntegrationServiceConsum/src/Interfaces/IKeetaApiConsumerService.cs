/*
 * Keeta API consumer over IBaseConsumerService. It gives the authorization redirect URL, reads the
 * app info, and trades an authorization code or a refresh token for a KeetaToken wrapped in
 * SingleResponse.
 */
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Service.Consumer.Models.Keeta.Auth;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer.Interfaces
{
    public interface IKeetaApiConsumerService : IBaseConsumerService
    {
        /// <summary>
        /// Synchronous and takes no Consumer token, unlike the other three calls.
        /// </summary>
        string GetAuthorizationRedirectUrl();
        Task<SingleResponse<string>> GetAppInfoAsync(string tokenConsumer);
        Task<SingleResponse<KeetaToken>> GetAccessTokenAsync(string tokenConsumer, string clientId, KeetaAuthorizationTokenSettings settings);
        Task<SingleResponse<KeetaToken>> GetRefreshTokenAsync(string tokenConsumer, string clientId, KeetaRefreshTokenSettings settings);
    }
}
