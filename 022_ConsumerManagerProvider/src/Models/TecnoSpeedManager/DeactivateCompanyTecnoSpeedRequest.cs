/*
 * JSON PUT request, authenticated with a bearer token, that names a company by handle together
 * with a reason text; both values are stored as given.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class DeactivateCompanyTecnoSpeedRequest 
        : Request
    {
        public string CompanyHandle { get; set; }
        public string Reason { get; set; }

        public DeactivateCompanyTecnoSpeedRequest(string accessToken, string companyHandle, string reason )
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Put;
            AddBearerAuthentication(accessToken);

            CompanyHandle = companyHandle;
            Reason = reason;
        }
    }
}
