/*
 * GET request with Form content type that carries nothing but the bearer access token.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class ValidateCustomerRequest 
        : Request
    {
        public ValidateCustomerRequest(string accessToken)
        {
            ContentType = ContentType.Form;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
