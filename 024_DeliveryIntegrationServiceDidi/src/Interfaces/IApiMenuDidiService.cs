/*
 * Declares the 99Food menu calls, each returning a SendResult. Two of them take a token (the
 * second also takes a long task id), and the others take a request model such as those in
 * MenuRequestModels.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Didi.Models.Menus.Requests;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IApiMenuDidiService
    {
        Task<SendResult> GetStoreMenuDetailsAsync(string token);
        Task<SendResult> UploadStoreMenuDetailsAsync(MenuDetailsRequestModel model);
        Task<SendResult> GetMenuUploadTaskInfoAsync(string token, long taskID);
        Task<SendResult> UpdateItemAsync(UpdateItemRequestModel model);
        Task<SendResult> UpdateItemStatusAsync(UpdateItemStatusRequestModel model);
        Task<SendResult> UpdateModifierGroupAsync(ModifierGroupRequestModel model);
        Task<SendResult> UploadImageAsync(UploadImageRequestModel model);
        Task<SendResult> GetImageUrlListAsync(GetImageUrlRequestModel model);
    }
}
