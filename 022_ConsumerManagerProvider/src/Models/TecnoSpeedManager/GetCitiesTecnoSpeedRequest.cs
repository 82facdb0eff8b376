/*
 * GET request with Form content type and a bearer token; it has no fields beyond those two
 * settings.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class GetCitiesTecnoSpeedRequest 
        : Request
    {
        public GetCitiesTecnoSpeedRequest(string accessToken)
        {
            ContentType = ContentType.Form;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
