/*
 * Wraps the menu, item and image endpoints of the remote delivery API. Each method builds one
 * HttpRequestMessage and hands it to the injected IWebRequestService. GET calls carry the shop
 * token and any ids as query parameters. POST calls carry no URL token and send the model,
 * serialized to a JSON string, in the body. Every method returns the transport's SendResult
 * without inspecting it, so success checks and parsing, for example with Validate and the
 * ApiResponseHelper methods, happen in the caller. The host comes from ApiOrderDidiService, so
 * these services share one configured base URL.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Didi.Models.Menus;
using DeliveryIntegration.Service.Didi.Models.Menus.Requests;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public class ApiMenuDidiService : IApiMenuDidiService
    {
        /// <summary>
        /// Evaluated on every access rather than copied once, so a later change to
        /// ApiOrderDidiService.ApiUrl is seen here too. The value never ends in "/", which is why
        /// each path below starts with one.
        /// </summary>
        private static string baseUrl => ApiOrderDidiService.baseUrl;

        /// <summary>
        /// The only collaborator; every request in this class is sent through it, and it is set
        /// once in the constructor.
        /// </summary>
        private IWebRequestService srvRequest;

        public bool WriteLog { get; set; }
        public ILogger Logger { get; set; }

        public ApiMenuDidiService(IWebRequestService srvRequest)
        {
            this.srvRequest = srvRequest;
        }

        public async Task<SendResult> GetStoreMenuDetailsAsync(string token)
        {
            // If the send throws, the exception reaches the caller; no partial or null result is
            // produced by this method in that case.
            SendResult result = null;

            #region REQUEST API

            // string.Format does no URL escaping, so the token is inserted as the auth_token value
            // exactly as passed.
            string url = string.Format("{0}/v3/item/item/list?auth_token={1}", baseUrl, token);
            // The using block disposes the request only after the awaited send has completed, so
            // the transport never receives a disposed message.
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                result = await srvRequest.SendAsync(request);
            }
            #endregion

            return result;
        }

        public async Task<SendResult> UploadStoreMenuDetailsAsync(MenuDetailsRequestModel model)
        {
            SendResult result = null;

            #region REQUEST API

            string url = string.Format("{0}/v3/item/item/upload", baseUrl);
            // Serialization runs before the request is created, so a failure here leaves nothing
            // to dispose.
            string objJsonModel = model.SerializeToString(true);

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                // The Content-Type header becomes application/json; charset=utf-8, matching the
                // UTF-8 bytes produced from the string.
                request.Content = new StringContent(objJsonModel, Encoding.UTF8, "application/json");
                result = await srvRequest.SendAsync(request);
            }
            #endregion

            return result;
        }

        public async Task<SendResult> GetMenuUploadTaskInfoAsync(string token, long taskID)
        {
            SendResult result = null;

            #region REQUEST API

            // taskID is written in plain decimal after the token, e.g. 98765 gives
            // "...&task_id=98765".
            string url = string.Format("{0}/v3/item/item/getMenuTaskInfo?auth_token={1}&task_id={2}", baseUrl, token, taskID);
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                result = await srvRequest.SendAsync(request);
            }
            #endregion

            return result;
        }

        public async Task<SendResult> UpdateItemAsync(UpdateItemRequestModel model)
        {
            SendResult result = null;

            #region REQUEST API

            string url = $"{baseUrl}/v3/item/item/updateItem";
            string objJsonModel = model.SerializeToString(true);

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(objJsonModel, Encoding.UTF8, "application/json");
                result = await srvRequest.SendAsync(request);
            }

            #endregion

            return result;
        }

        public async Task<SendResult> UpdateItemStatusAsync(UpdateItemStatusRequestModel model)
        {
            SendResult result = null;

            #region REQUEST API

            string url = $"{baseUrl}/v3/item/item/updateItemStatus";
            string objJsonModel = model.SerializeToString(true);

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(objJsonModel, Encoding.UTF8, "application/json");
                result = await srvRequest.SendAsync(request);
            }

            #endregion

            return result;
        }

        public async Task<SendResult> UpdateModifierGroupAsync(ModifierGroupRequestModel model)
        {
            SendResult result = null;

            #region REQUEST API

            string url = $"{baseUrl}/v3/item/item/updateModifierGroup";
            string objJsonModel = model.SerializeToString(true);

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(objJsonModel, Encoding.UTF8, "application/json");
                result = await srvRequest.SendAsync(request);
            }
            #endregion

            return result;
        }

        public async Task<SendResult> UploadImageAsync(UploadImageRequestModel model)
        {
            SendResult result = null;

            #region REQUEST API

            // Image endpoints live under /v3/image rather than /v3/item, but they follow the same
            // JSON POST pattern as the item calls.
            string url = $"{baseUrl}/v3/image/image/uploadImage";
            string objJsonModel = model.SerializeToString(true);

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(objJsonModel, Encoding.UTF8, "application/json");
                result = await srvRequest.SendAsync(request);
            }
            #endregion

            return result;
        }

        public async Task<SendResult> GetImageUrlListAsync(GetImageUrlRequestModel model)
        {
            SendResult result = null;

            #region REQUEST API

            // Listing image upload info is a POST with the query model in the body, not a GET with
            // query parameters like the list and task methods above.
            string url = $"{baseUrl}/v3/image/image/getImageUploadInfoPageList";
            string objJsonModel = model.SerializeToString(true);

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(objJsonModel, Encoding.UTF8, "application/json");
                result = await srvRequest.SendAsync(request);
            }
            #endregion

            return result;
        }
    }
}
