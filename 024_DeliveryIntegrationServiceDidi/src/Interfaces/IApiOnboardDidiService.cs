/*
 * Declares one call that sends a MerchantList with a token and returns a SendResult.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Didi.Models.Onboard;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IApiOnboardDidiService
    {
        Task<SendResult> SendDataAsync(string token, MerchantList list);
    }
}
