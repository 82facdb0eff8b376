/*
 * JSON PUT counterpart of RegisterCompanyTecnoSpeedRequest: the same bearer token and SaaSCompany
 * record, sent with Put instead of Post.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class UpdateCompanyTecnoSpeedRequest 
        : Request
    {
        public SaaSCompany SaaSCompany { get; set; }

        public UpdateCompanyTecnoSpeedRequest(string accessToken, SaaSCompany saaSCompany)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Put;
            AddBearerAuthentication(accessToken);

            SaaSCompany = saaSCompany;
        }
    }
}
