/*
 * Ack request sent as a DELETE carrying PollingPackageId, the same field name that
 * SendPollingMerchantResponse returns. The constructor sets JSON and the bearer token.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Polling
{
    public class SendPollingAckMerchantRequest : Request
    {
        public string PollingPackageId { get; set; }

        public SendPollingAckMerchantRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Delete;
            AddBearerAuthentication(accessToken);
        }
    }
}
