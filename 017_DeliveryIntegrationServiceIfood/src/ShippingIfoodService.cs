/*
 * Calls merchant- and order-level shipping endpoints: delivery availability by coordinates or by
 * order, order creation, and driver request and cancellation. Each method builds a relative path,
 * adds the token as a Bearer Authorization header and returns the SendResult from SendAsync,
 * disposing the request after the awaited send.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryIntegration.Service.Ifood.Models.Response;
using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using global::Consumer.CommonObjects.Logging;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class ShippingIfoodService : BaseIfoodService, IShippingIfoodService
    {

        /// <summary>
        /// Passes the logger to the base service; no other state is held here.
        /// </summary>
        public ShippingIfoodService(ILogger logger) : base(logger)
        {
        }

        public async Task<SendResult> GetDeliveryAvailabilities(string token, string merchantId, double latitude, double longitude)
        {
            // Coordinates are formatted with the invariant culture so the query always uses a dot
            // decimal separator: latitude -23.5 becomes "-23.5", where a culture such as pt-BR
            // would give "-23,5" and break the query.
            var latitudeString = latitude.ToString(CultureInfo.InvariantCulture);
            var longitudeString = longitude.ToString(CultureInfo.InvariantCulture);

            var url = $"shipping/v1.0/merchants/{merchantId}/deliveryAvailabilities?Latitude={latitudeString}&Longitude={longitudeString}";

            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");


                var response = await SendAsync(request);

                return response;
            }
        }

        public async Task<SendResult> PostOrder(string token, string id, ShippingOrderRequest order)
        {
            var url = $"shipping/v1.0/merchants/{id}/orders";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");

                // A null order sends the POST with no content; otherwise the model is serialized
                // and sent as UTF-8 JSON under the merchant id path.
                if (order != null)
                {
                    var strJson = order.SerializeToString(true);

                    request.Content = new StringContent(strJson, Encoding.UTF8, "application/json");
                }

                var response = await SendAsync(request);

                return response;
            }
        }

        /// <summary>
        /// Overload keyed by order id instead of merchant and coordinates; it sends no query
        /// parameters.
        /// </summary>
        public async Task<SendResult> GetDeliveryAvailabilities(string token, string orderId)
        {
            var url = $"shipping/v1.0/orders/{orderId}/deliveryAvailabilities";

            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");


                var response = await SendAsync(request);

                return response;
            }
        }

        public async Task<SendResult> PostRequestDriver(string token, string orderId, string quoteId)
        {
            var url = $"shipping/v1.0/orders/{orderId}/requestDriver";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");

                var requestJson = new
                {
                    quoteId = quoteId != null ? quoteId : "",
                };

                // Unlike the other POSTs, content is always attached: a null or empty quoteId
                // sends an empty string labelled application/json, otherwise the body is an object
                // with the single quoteId property.
                var strJson = string.IsNullOrEmpty(quoteId) ? "" : requestJson.SerializeToString(true);

                request.Content = new StringContent(strJson, Encoding.UTF8, "application/json");

                var response = await SendAsync(request);

                return response;
            }
        }

        /// <summary>
        /// Posts with no body; only the order id in the path names the driver request to cancel.
        /// </summary>
        public async Task<SendResult> PostCancelRequestDriver(string token, string orderId)
        {
            var url = $"shipping/v1.0/orders/{orderId}/cancelRequestDriver";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");


                var response = await SendAsync(request);

                return response;
            }
        }

    }
}
