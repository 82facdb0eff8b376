/*
 * Raw merchant endpoints of the iFood API: each call takes the access token first, then the
 * merchant id where the endpoint is per merchant, and returns a SendResult for the caller to
 * interpret.
 */
using DeliveryIntegration.Domain.Models;
using System;
using System.Threading.Tasks;
using DeliveryIntegration.Service.Ifood.Models.Response;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// Merchant endpoints of the iFood API.
    /// </summary>
    public interface IMerchantIfoodService
    {
        Task<SendResult> ListMerchants(string token);
        Task<SendResult> GetMerchant(string token, string merchantId);
        Task<SendResult> GetMerchantStatus(string token, string merchantId);
        Task<SendResult> GetMerchantStatusByOperation(string token, string merchantId, string operation);
        Task<SendResult> ListMerchantsInterruptions(string token, string merchantId);
        /// <summary>
        /// An interruption is described by free text and a start and end DateTime; deleting one
        /// needs its interruption id.
        /// </summary>
        Task<SendResult> CreateAnInterruption(string token, string merchantId, string description, DateTime start, DateTime end);
        Task<SendResult> DeleteAnInterruptionAsync(string token, string merchantId, string interruptionId);
        Task<SendResult> GetOpeningHours(string token, string merchantId);
        Task<SendResult> CreateAnOpeningHours(string token, string merchantId, PutOpeningHours putOpeningHours);
    }
}
