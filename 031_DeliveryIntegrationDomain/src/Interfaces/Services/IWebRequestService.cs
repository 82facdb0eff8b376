using DeliveryIntegration.Domain.Models;
using System.Threading;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Sends an HttpRequestMessage and reports status and body as a SendResult.
    /// </summary>
    public interface IWebRequestService
    {
        Task<SendResult> SendAsync<T>(T message, CancellationToken cancellationToken = default(CancellationToken)) where T : class;
    }
}
