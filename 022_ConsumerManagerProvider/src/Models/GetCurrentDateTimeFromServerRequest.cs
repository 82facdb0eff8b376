/*
 * Parameterless JSON GET with no bearer token, used to ask the server for its current date and
 * time.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetCurrentDateTimeFromServerRequest: Request
    {
        public GetCurrentDateTimeFromServerRequest()
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;
        }
    }
}
