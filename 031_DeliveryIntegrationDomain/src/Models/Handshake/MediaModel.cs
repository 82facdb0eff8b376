/*
 * One piece of evidence sent by the consumer, with its content type, link and image id.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class MediaModel
    {
        [Display(Name = "Tipo", Description = "Tipo da mídia enviada.")]
        public string ContentType { get; set; }

        /// <summary>
        /// ContentTypeDev is a second content type with no Display metadata, and nothing here
        /// relates it to ContentType.
        /// </summary>
        public string ContentTypeDev { get; set; }

        [Display(Name = "Url", Description = "url da mídia enviada enviada pelo consumidor.")]
        public string Url { get; set; }

        [Display(Name = "Id", Description = "id da mídia enviada enviada pelo consumidor.")]
        public string ImageId { get; set; }
    }
}
