/*
 * Counterpart to the email-hash lookup: it checks for an existing customer by MainDocumentHash
 * instead, also as a JSON GET without a bearer token.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class GetExistingCustomerByMainDocumentHashRequest: Request
	{
        public string MainDocumentHash { get; set; }

        public GetExistingCustomerByMainDocumentHashRequest(string mainDocumentHash)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Get;

            MainDocumentHash = mainDocumentHash;
		}
    }
}
