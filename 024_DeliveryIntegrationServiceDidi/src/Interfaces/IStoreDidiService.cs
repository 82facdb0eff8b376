/*
 * Declares store bind, unbind and online toggling, each returning an IExecutionResponse, and a
 * status query that returns a list of LojaStatusModel.
 */
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Models;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IStoreDidiService
    {
        Task<IExecutionResponse> RequestStoreBindAsync();
        Task<IExecutionResponse> RequestStoreUnbindAsync();
        Task<ListResponse<LojaStatusModel>> ObterStatusLojaAsync();
        Task<IExecutionResponse> SetStoreStatusAsync(bool online);
    }
}
