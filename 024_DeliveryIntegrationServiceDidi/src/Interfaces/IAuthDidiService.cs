/*
 * Declares token authorization and refresh, both taking AuthRequestParams and returning
 * SendResult.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Didi.Models;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IAuthDidiService
    {
        Task<SendResult> TokenAuthorization(AuthRequestParams parameters);
        Task<SendResult> TokenRefresh(AuthRequestParams parameters);
    }
}
