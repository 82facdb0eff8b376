/*
 * Declares store calls that return SendResult: unbind and details take a token, while a status
 * change takes a request model.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Didi.Models.Stores.Requests;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IApiStoreDidiService
    {
        Task<SendResult> StoreUnbindAsync(string token);
        Task<SendResult> GetStoreDetailsAsync(string token);
        Task<SendResult> SetStoreStatusAsync(SetStoreStatusRequestModel model);
    }
}
