/*
 * GET request with Form content type and a bearer token that carries a single lookup key,
 * GroupIdentification, stored as given.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class GetGroupWithCompaniesTecnoSpeedRequest : Request
    {
        public string GroupIdentification { get; set; }

        public GetGroupWithCompaniesTecnoSpeedRequest(string accessToken, string groupIdentification)
        {
            ContentType = ContentType.Form;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
            GroupIdentification = groupIdentification;
        }
    }
}
