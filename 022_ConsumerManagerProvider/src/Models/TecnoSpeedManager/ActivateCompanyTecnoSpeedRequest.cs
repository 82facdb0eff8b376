/*
 * PUT request with a JSON body and bearer token that names a company by its handle and the module
 * to activate for it; both values are stored as given.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class ActivateCompanyTecnoSpeedRequest 
        : Request
    {
        public string CompanyHandle { get; set; }
        public string Module { get; set; }

        public ActivateCompanyTecnoSpeedRequest(string accessToken, string companyHandle, string module)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Put;
            AddBearerAuthentication(accessToken);

            CompanyHandle = companyHandle;
            Module = module;
        }
    }
}
