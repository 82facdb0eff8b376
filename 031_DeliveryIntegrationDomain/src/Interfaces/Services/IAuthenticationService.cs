/*
 * Contract that returns an access token string asynchronously inside a SingleResponse, with
 * forceRefresh false by default.
 */
using System.Threading.Tasks;
using Consumer.CommonObjects.Responses;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    public interface IAuthenticationService
    {
        Task<SingleResponse<string>> GetAccessTokenAsync(bool forceRefresh = false);
    }
}
