/*
 * Sends dispute and cancellation-evidence requests to the iFood order API. Each method builds an
 * HttpRequestMessage on a relative order/v1.0 path, or on a caller-given URL for evidence, and
 * adds the caller's token as a Bearer Authorization header. It then awaits the inherited send
 * helper inside a using block, so the request is disposed only after the response arrives.
 * Accepting a dispute sends no body, while rejecting one or proposing an alternative sends the
 * given request object as UTF-8 JSON.
 */
using DeliveryIntegration.Domain.Models;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Models.Handshake;

namespace DeliveryIntegration.Service.Ifood
{
    public class HandshakeIfoodService : BaseIfoodService, IHandshakeIfoodService
    {
        public HandshakeIfoodService(ILogger logger) : base(logger)
        {
        }

        public async Task<SendResult> RequestToAacceptaDispute(string token, string disputeId)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, $"order/v1.0/disputes/{disputeId}/accept"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        public async Task<SendResult> RejectaHandshakeDispute(string token, string disputeId, HandshakePlatformRejectRequest handshakePlatformRejectRequest)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, "order/v1.0/disputes/" + disputeId + "/reject"))
            {
                // The reject request is serialized with the extension's default options into the
                // JSON body, and the proposal method below does the same with its own request
                // type.
                var formContent = handshakePlatformRejectRequest.SerializeToString(withDefaultOptions: true);
                request.Headers.Add("Authorization", $"Bearer {token}");
                request.Content = new StringContent(formContent,Encoding.UTF8, "application/json");

                return await SendAsync(request);
            }
        }

        public async Task<SendResult> RequestToSendaProposal(string token, string disputeId, string alternativeId, HandshakePlatformAlternativeRequest handshakePlatformAlternativeRequest)
        {
            // The path names both the dispute and the alternative being proposed.
            using (var request = new HttpRequestMessage(HttpMethod.Post, $"order/v1.0/disputes/{disputeId}/alternatives/{alternativeId}"))
            {
                var formContent = handshakePlatformAlternativeRequest.SerializeToString(withDefaultOptions: true);
                request.Headers.Add("Authorization", $"Bearer {token}");
                request.Content = new StringContent(formContent,Encoding.UTF8,"application/json");

                return await SendAsync(request);
            }
        }

        public async Task<SendResult> GetImageEvidence(string token, string orderId, string imageId, string mediaType, string url)
        { 
            // A non-empty url replaces the built evidence path entirely, so orderId and imageId
            // are ignored when it is given.
            var requestUrl = string.IsNullOrEmpty(url) ? $"order/v1.0/orders/{orderId}/cancellationEvidences/{imageId}" : url;
            using (var request = new HttpRequestMessage(HttpMethod.Get, requestUrl))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Unlike GetImageEvidence, this reads the body through Send and returns raw bytes; Send
        /// throws when the status code is not a success.
        /// </summary>
        [System.Obsolete]
        public async Task<byte[]> GetImageEvidenceAsByte(string token, string orderId, string imageId, string mediaType, string url)
        {
            // The target is chosen the same way as in GetImageEvidence: a non-empty url wins over
            // the built path.
            var requestUrl = string.IsNullOrEmpty(url) ? $"order/v1.0/orders/{orderId}/cancellationEvidences/{imageId}" : url;
            using (var request = new HttpRequestMessage(HttpMethod.Get, requestUrl))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");

                HttpResponseMessage response = await Send(request);
                // The whole body is read into one array, so the full image is held in memory
                // before it is returned.
                byte[] result = await response.Content.ReadAsByteArrayAsync();
                return result;
            }
        }
    }
}
