/*
 * Raw order endpoints of the iFood API, each taking the access token first and returning a
 * SendResult; every call after the event pair addresses one order by its string id.
 */
using DeliveryIntegration.Domain.Models;
using System;
using System.Threading.Tasks;
using DeliveryIntegration.Domain.Models.Responses;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// Order endpoints of the iFood API.
    /// </summary>
    public interface IOrderIfoodService
    {
        /// <summary>
        /// The merchants go in as one string, not a list.
        /// </summary>
        Task<SendResult> GetNewEvents(string token, string merchants);
        /// <summary>
        /// Acknowledgement takes the NewEventsResponse objects themselves rather than bare ids.
        /// </summary>
        Task<SendResult> AcknowledgeEvents(string token, System.Collections.Generic.List<NewEventsResponse> ids);
        Task<SendResult> GetOrderDetails(string token, string id);
        Task<SendResult> ConfirmAnOrder(string token, string id);
        Task<SendResult> ReadyToPickup(string token, string id);
        Task<SendResult> DispatchAnOrder(string token, string id);
        /// <summary>
        /// Cancelling needs both a reason text and a CancellationCodeEnum code.
        /// </summary>
        Task<SendResult> RequestToCancel(string token, string id, string reason, DeliveryIntegration.Service.Ifood.Enumerators.CancellationCodeEnum cancellationCode);
        Task<SendResult> AcceptCancellation(string token, string id);
        Task<SendResult> DenyCancellation(string token, string id);
        Task<SendResult> CancellationReasons(string token, string id);
        Task<SendResult> StartPreparation(string token, string id);
        Task<SendResult> TrackTheOrder(string token, string id);
    }
}
