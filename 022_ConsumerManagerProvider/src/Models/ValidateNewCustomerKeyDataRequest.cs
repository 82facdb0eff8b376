/*
 * GET request with Form content type and a bearer token that carries an email and a main document,
 * both stored as given.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class ValidateNewCustomerKeyDataRequest 
        : Request
    {
        public string Email { get; set; }
        public string MainDocument { get; set; }

        public ValidateNewCustomerKeyDataRequest(string accessToken, string email, string mainDocument)
        {
            ContentType = ContentType.Form;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
            Email = email;
            MainDocument = mainDocument;
        }
    }
}
