/*
 * Base request outcome holding a status code and reason phrase. The parameterless form gives code
 * 0 and a null phrase, and the other form stores both arguments as given.
 */
namespace Consumer.CommonObjects.RequestResults
{
    public class RequestResult : IRequestResult
    {
        public int StatusCode { get; set; } = 0;
        public string ReasonPhrase { get; set; }

        public RequestResult()
        {
            StatusCode = 0; 
            ReasonPhrase = null;

        }
        public RequestResult(int statusCode, string reasonPhrase)
        {
            this.StatusCode = statusCode;
            this.ReasonPhrase = reasonPhrase;
        }
    }
}
