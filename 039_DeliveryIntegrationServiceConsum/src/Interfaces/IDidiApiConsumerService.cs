/*
 * Didi API consumer built on IBaseConsumerService.Send. It binds a store and then obtains,
 * refreshes or reads access tokens. Each call takes the Consumer token first.
 */
using DeliveryIntegration.Service.Consumer.Models.Didi;
using DeliveryIntegration.Service.Consumer.Models.Didi.Auth;
using DeliveryIntegration.Service.Consumer.Models.Didi.Store;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer.Interfaces
{
    public interface IDidiApiConsumerService : IBaseConsumerService
    {
        Task<DidiBindResponse> BindStoreAsync(string tokenConsumer, DidiBindRequest bindRequest);
        Task<DidiTokenResponse> TokenAuthorizationAsync(string tokenConsumer, string clientId, string appShopId);
        /// <summary>
        /// Returns no token, so callers only learn that the refresh completed.
        /// </summary>
        Task TokenRefreshAsync(string tokenConsumer, string clientId, string appShopId);
        Task<DidiToken> GetTokenAsync(string tokenConsumer);
    }
}
