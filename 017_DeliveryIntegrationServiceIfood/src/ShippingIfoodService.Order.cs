/*
 * Calls order-level HTTP endpoints for tracking, safe-delivery data and the delivery-address
 * change flow. Each method builds a relative path from the order id, attaches the token as a
 * Bearer Authorization header and hands the request to SendAsync, returning its SendResult
 * unchanged. The using block disposes the request message only after the awaited send finishes.
 * Only PostDeliveryAddressChangeRequest can send a body.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryAddress = DeliveryIntegration.Service.Ifood.Models.Request.DeliveryAddress;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class ShippingIfoodService 
    {
        
        /// <summary>
        /// GET on the order's tracking path; the token is inserted raw after "Bearer ", so it must
        /// not already carry that prefix.
        /// </summary>
        public async Task<SendResult> GetTrackTheOrder(string token, string orderId)
        {
            var url = $"order/v1.0/orders/{orderId}/tracking";

            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");


                var response = await SendAsync(request);

                return response;
            }
        }

        /// <summary>
        /// Posts with no content; the order id in the path is the only input besides the token, and
        /// deny below works the same way.
        /// </summary>
        public async Task<SendResult> PostAcceptDeliveryAddressChange(string token, string orderId)
        {
            var url = $"shipping/v1.0/orders/{orderId}/acceptDeliveryAddressChange";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");


                var response = await SendAsync(request);

                return response;
            }
        }

        public async Task<SendResult> PostDeliveryAddressChangeRequest(string token, string orderId, DeliveryAddress deliveryAddress)
        {
            var url = $"shipping/v1.0/orders/{orderId}/deliveryAddressChangeRequest";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");

                // With a null address the POST goes out with no content instead of failing;
                // otherwise the address is serialized and sent as UTF-8 JSON.
                if (deliveryAddress != null)
                {
                    var strJson = deliveryAddress.SerializeToString(true);

                    request.Content = new StringContent(strJson, Encoding.UTF8, "application/json");
                }

                var response = await SendAsync(request);

                return response;
            }
        }

        public async Task<SendResult> PostDenyDeliveryAddressChange(string token, string orderId)
        {
            var url = $"shipping/v1.0/orders/{orderId}/denyDeliveryAddressChange";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");


                var response = await SendAsync(request);

                return response;
            }
        }

        /// <summary>
        /// Posts with no body, like the accept and deny calls.
        /// </summary>
        public async Task<SendResult> PostUserConfirmAddress(string token, string orderId)
        {
            var url = $"shipping/v1.0/orders/{orderId}/userConfirmAddress";

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");


                var response = await SendAsync(request);

                return response;
            }
        }


        /// <summary>
        /// GET on the order's safeDelivery path; the caller reads the returned SendResult.
        /// </summary>
        public async Task<SendResult> GetSafeDelivery(string token, string orderId)
        {
            var url = $"shipping/v1.0/orders/{orderId}/safeDelivery";

            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");

                var response = await SendAsync(request);

                return response;
            }
        }

    }


}
