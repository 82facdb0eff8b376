using System.Net;
using System.Text.Json.Serialization;

namespace Consumer.Providers.Application.Models
{
    /// <summary>
    /// Base of every provider response: the derived class's properties are read from the JSON
    /// body; StatusCode, the body text (JsonResponse) and the error text are set by the service.
    /// </summary>
    public class Response
    {
        [JsonIgnore]
        public HttpStatusCode StatusCode { get; set; }

        [JsonIgnore]
        public string JsonResponse { get; set; }

        public string Message { get; set; }

        public string ErrorMessage { get; set; }

        public bool HasError()
        {
            return (int)StatusCode < 200 || (int)StatusCode > 299;
        }
    }
}
