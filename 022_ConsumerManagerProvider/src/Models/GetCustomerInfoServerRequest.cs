/*
 * Bearer-authenticated JSON GET for the customer's server record; it carries nothing but the
 * access token.
 */
using Consumer.Providers.Application.Models;

namespace  Consumer.Manager.Provider.Models
{
    public class GetCustomerInfoServerRequest : Request
	{
        public GetCustomerInfoServerRequest(string accessToken)
		{
			ContentType = ContentType.Json;
			Method = RequestMethod.Get;

			AddBearerAuthentication(accessToken);
		}

    }
}
