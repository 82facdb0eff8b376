/*
 * Holds a reply's text and sender, with createdAt kept as a string.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Reviews
{
    public class Reply
    {
        public string createdAt { get; set; }
        public string text { get; set; }
        public string from { get; set; }
    }
}
