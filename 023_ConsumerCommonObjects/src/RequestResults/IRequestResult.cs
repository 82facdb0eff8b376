/*
 * Contract for a request outcome given as a numeric status code and reason phrase.
 */
namespace Consumer.CommonObjects.RequestResults
{
    public interface IRequestResult
    {
        int StatusCode { get; set; }
        string ReasonPhrase { get; set; }
    }
}
