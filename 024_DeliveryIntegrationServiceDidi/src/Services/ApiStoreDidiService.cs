/*
 * Builds shop requests against the provider API for unbinding, detail lookup and status change.
 * Each request goes to the injected web request service, and its SendResult is returned unchanged.
 * Every call carries the auth token in the query string rather than in a header. The base URL
 * comes from ApiOrderDidiService.baseUrl, so both services share one host setting.
 */
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Didi.Models.Stores.Requests;
using Consumer.CommonObjects.Logging;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public class ApiStoreDidiService : IApiStoreDidiService
    {
        private IWebRequestService srvRequest;

        public bool WriteLog { get; set; }
        public ILogger Logger { get; set; }

        public ApiStoreDidiService(IWebRequestService srvRequest)
        {
            this.srvRequest = srvRequest;
        }
        public async Task<SendResult> StoreUnbindAsync(string token)
        {
            SendResult result = null;

            string url = $"{ApiOrderDidiService.baseUrl}/v1/shop/shop/unbind?auth_token={token}";
            // The using block disposes the request only after SendAsync has completed, so neither
            // the request nor its content may be kept beyond this call.
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                result = await srvRequest.SendAsync(request);
            }

            return result;
        }
        public async Task<SendResult> GetStoreDetailsAsync(string token)
        {
            SendResult result = null;

            string url = $"{ApiOrderDidiService.baseUrl}/v1/shop/shop/detail?auth_token={token}";
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                result = await srvRequest.SendAsync(request);
            }

            return result;
        }

        public async Task<SendResult> SetStoreStatusAsync(SetStoreStatusRequestModel model)
        {
            SendResult result = null;

            // Status and auto-switch go into the query string as their formatted values, and this
            // POST sends no body.
            string url = $"{ApiOrderDidiService.baseUrl}/v1/shop/shop/setStatus?auth_token={model.AuthToken}&biz_status={model.BizStatus}&auto_switch={model.AutoSwitch}";
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                result = await srvRequest.SendAsync(request);
            }

            return result;
        }
    }
}
