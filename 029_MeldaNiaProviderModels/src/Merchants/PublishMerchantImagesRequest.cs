/*
 * Authenticated JSON POST that sends a merchant's cover and logo images, each as base64 text with
 * a file name and an optional operation.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants;

public class PublishMerchantImagesRequest : Request
{
    public enum ImageOperation
    {
        Insert,
        Update,
        Delete
    };

    /// <summary>
    /// Both images default to null, so either one can be left out.
    /// </summary>
    public PublishMerchantImagesRequest(string accessToken, ImageDetails cover = null, ImageDetails logo = null)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.POST;
        AddBearerAuthentication(accessToken);

        Cover = cover;
        Logo = logo;
    }

    public ImageDetails Cover { get; set; }

    public ImageDetails Logo { get; set; }

    public class ImageDetails
    {
        /// <summary>
        /// Empty constructor that leaves all three properties null for later assignment.
        /// </summary>
        public ImageDetails()
        {
        }

        public ImageDetails(string base64Image, string fileName, ImageOperation? operation)
        {
            Base64Image = base64Image;
            FileName = fileName;
            Operation = operation;
        }

        public string Base64Image { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Nullable, so an image can carry no Insert, Update or Delete choice.
        /// </summary>
        public ImageOperation? Operation { get; set; }
    }
}
