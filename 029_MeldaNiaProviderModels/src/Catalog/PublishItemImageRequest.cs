using System.ComponentModel.DataAnnotations;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog
{
    /// <summary>
    /// Represents a request to publish an item image to the API.
    /// </summary>
    public class PublishItemImageRequest : Request
    {
        /// <summary>
        /// Gets the item/product unique identifier.
        /// </summary>
        public string ItemId { get; internal set; }

        /// <summary>
        /// Gets the image operation to be performed.
        /// </summary>
        public ImageOperation Operation { get; internal set; }

        /// <summary>
        /// Gets the image details to be processed.
        /// </summary>
        public ImageDetails Image { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishItemImageRequest"/> class
        /// with the API access token and item image details.
        /// </summary>
        /// <param name="accessToken">Access token of the API</param>
        /// <param name="itemId">Identifier of the item to send the image</param>
        /// <param name="operation">Operation to be performed</param>
        /// <param name="base64Image">Image/File contents to be processed</param>
        /// <param name="fileType">File type of the image to be processed</param>
        /// <param name="sizeInBytes">Size of the image in bytes</param>
        /// <param name="widthInPixels">Width in pixels of the file</param>
        /// <param name="heightInPixels">Height in pixels of the file</param>
        public PublishItemImageRequest(
            string accessToken,
            string itemId,
            ImageOperation operation,
            string base64Image,
            string fileType = default,
            long? sizeInBytes = default,
            int? widthInPixels = default,
            int? heightInPixels = default)
        {
            // Always sent as a JSON POST with bearer authentication, whatever the operation is.
            base.ContentType = ContentType.JsonUTF8;
            base.Method = RequestMethod.POST;
            base.AddBearerAuthentication(accessToken);

            ItemId = itemId;
            Operation = operation;

            // Optional metadata stays null when omitted, so a delete can send only the item id and
            // operation.
            Image = new ImageDetails
            {
                Base64Image = base64Image,
                FileType = fileType,
                SizeInBytes = sizeInBytes,
                WidthInPixels = widthInPixels,
                HeightInPixels = heightInPixels
            };
        }

        /// <summary>
        /// Represents the operation to be performed with the item image.
        /// </summary>
        public enum ImageOperation
        {
            /// <summary>
            /// Inserts the image.
            /// </summary>
            Insert,

            /// <summary>
            /// Updates the image associated with the item.
            /// </summary>
            Update,

            /// <summary>
            /// Deletes the image associated with the item.
            /// </summary>
            Delete
        }

        /// <summary>
        /// Represents a set of image details to be processed with its properties.
        /// </summary>
        public class ImageDetails
        {
            /// <summary>
            /// Gets or sets the base64 representation of the image file.
            /// </summary>
            public string Base64Image { get; set; }

            /// <summary>
            /// Gets or sets the file type of the image.
            /// </summary>
            public string FileType { get; set; }

            /// <summary>
            /// Gets or sets the size of the image in bytes.
            /// </summary>
            public long? SizeInBytes { get; set; }

            /// <summary>
            /// Gets or sets the width of the image in pixels.
            /// </summary>
            public int? WidthInPixels { get; set; }

            /// <summary>
            /// Gets or sets the height of the image in pixels.
            /// </summary>
            public int? HeightInPixels { get; set; }
        }
    }
}
