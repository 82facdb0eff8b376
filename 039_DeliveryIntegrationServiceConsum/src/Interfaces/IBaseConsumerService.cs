/*
 * Base contract of the API consumers: sends a prepared HttpRequestMessage and returns its
 * response.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Consumer.Interfaces
{
    public interface IBaseConsumerService
    {
        Task<HttpResponseMessage> Send(HttpRequestMessage request);
    }
}
