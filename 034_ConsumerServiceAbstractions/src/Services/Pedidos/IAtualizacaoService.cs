/*
 * One asynchronous method, UpdateTokenAsync, takes an origem string and yields an
 * IExecutionResponse.
 */
using Consumer.CommonObjects.Responses;
using System.Threading.Tasks;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IAtualizacaoService
    {
        Task<IExecutionResponse> UpdateTokenAsync(string origem);
    }
}
