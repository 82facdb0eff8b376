/*
 * Empty response type that adds nothing to what Response already holds.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Polling
{
    public class SendPollingAckMerchantResponse : Response
    {
    }
}
