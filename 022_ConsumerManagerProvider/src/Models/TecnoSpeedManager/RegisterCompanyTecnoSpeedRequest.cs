/*
 * JSON POST request, authenticated with a bearer token, that carries a whole SaaSCompany record;
 * UpdateCompanyTecnoSpeedRequest sends the same record with PUT.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class RegisterCompanyTecnoSpeedRequest 
        : Request
    {
        public SaaSCompany SaaSCompany { get; set; }

        public RegisterCompanyTecnoSpeedRequest(string accessToken, SaaSCompany saaSCompany)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);

            SaaSCompany = saaSCompany;
        }
    }
}
