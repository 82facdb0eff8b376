/*
 * Maps a provider id to its logo path: id 7 becomes 7.jpg inside
 * PathHelper.CaminhoLogosDeliveryCustom, without checking that the file exists.
 */
using System.IO;

using Consumer.Common;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;

namespace Consumer.Services.PedidoOnline.Extensions
{
    public static class DeliveryCustomExtensions
    {
        public static string GetLogoFilePath(int id) 
        {
            return Path.Combine(PathHelper.CaminhoLogosDeliveryCustom, id + ".jpg");
        }
    }
}
