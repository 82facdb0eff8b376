/*
 * Raw shipping endpoints of the iFood API for on-demand delivery and delivery-address changes,
 * each taking the access token first and returning a SendResult; the using alias pins
 * DeliveryAddress to the request model of this service.
 */
using DeliveryIntegration.Domain.Models;
using System;
using System.Threading.Tasks;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryAddress = DeliveryIntegration.Service.Ifood.Models.Request.DeliveryAddress;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// Shipping (on-demand delivery) endpoints of the iFood API.
    /// </summary>
    public interface IShippingIfoodService
    {
        /// <summary>
        /// Availability is overloaded: by merchant and coordinates, or by an existing order id.
        /// </summary>
        Task<SendResult> GetDeliveryAvailabilities(string token, string merchantId, double latitude, double longitude);
        Task<SendResult> PostOrder(string token, string id, ShippingOrderRequest order);
        Task<SendResult> GetDeliveryAvailabilities(string token, string orderId);
        /// <summary>
        /// Requesting a driver takes a quoteId besides the order id.
        /// </summary>
        Task<SendResult> PostRequestDriver(string token, string orderId, string quoteId);
        Task<SendResult> PostCancelRequestDriver(string token, string orderId);
        Task<SendResult> GetTrackTheOrder(string token, string orderId);
        Task<SendResult> PostAcceptDeliveryAddressChange(string token, string orderId);
        Task<SendResult> PostDeliveryAddressChangeRequest(string token, string orderId, DeliveryAddress deliveryAddress);
        Task<SendResult> PostDenyDeliveryAddressChange(string token, string orderId);
        Task<SendResult> PostUserConfirmAddress(string token, string orderId);
        Task<SendResult> GetSafeDelivery(string token, string orderId);
    }
}
