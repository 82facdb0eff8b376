/*
 * Contract for sending a prepared HTTP request and receiving a SendResult.
 */
using DeliveryIntegration.Domain.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Ifood.Interfaces
{
    public interface IBaseIfoodService
    {
        Task<SendResult> SendAsync(HttpRequestMessage request);
    }
}
