/*
 * JSON GET that looks up a customer's server record by ActivationId. Unlike
 * GetCustomerInfoServerRequest, it attaches no bearer token.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetCustomerInfoServerByActivationIdRequest : Request
    {
        public string ActivationId { get; set; }

        public GetCustomerInfoServerByActivationIdRequest(string activationId)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;
			
			ActivationId = activationId;
        }
    }
}
