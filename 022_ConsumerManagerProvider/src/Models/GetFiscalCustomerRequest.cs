/*
 * Bearer-authenticated GET for the fiscal customer record. It declares Form content rather than
 * Json and has no other fields.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetFiscalCustomerRequest : Request
    {
        public GetFiscalCustomerRequest(string accessToken)
        {
            ContentType = ContentType.Form;
            Method = RequestMethod.Get;
            
            AddBearerAuthentication(accessToken);
        }
    }
}
