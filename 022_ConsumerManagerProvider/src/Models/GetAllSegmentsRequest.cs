/*
 * JSON GET for every segment; it carries no parameters and no bearer token.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetAllSegmentsRequest : Request
    {
        public GetAllSegmentsRequest()
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;
        }
    }
}
