namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// HTTP status and body of one call to a marketplace API.
    /// </summary>
    public class SendResult
    {
        public SendResult() { }

        public SendResult(int statusCode, string content)
        {
            StatusCode = statusCode;
            Content = content;
        }

        public int StatusCode { get; set; }
        public string Content { get; set; }
        public bool Success => StatusCode >= 200 && StatusCode <= 299;
    }
}
