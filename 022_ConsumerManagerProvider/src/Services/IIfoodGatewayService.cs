/*
 * Async contract for the gateway's two token calls; both return
 * AuthorizationOrRefreshTokenIfoodResponse and take an optional CancellationToken that defaults to
 * one that never cancels.
 */
using Consumer.Manager.Provider.Models.IfoodGateway;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Manager.Provider.Services
{
    public interface IIfoodGatewayService 
    {
        Task<AuthorizationOrRefreshTokenIfoodResponse> AuthorizationTokenIfoodAsync(AuthorizationTokenIfoodRequest request, CancellationToken cancellationToken = default);
        Task<AuthorizationOrRefreshTokenIfoodResponse> RefreshTokenIfoodAsync(RefreshTokenIfoodRequest request, CancellationToken cancellationToken = default);
    }
}
