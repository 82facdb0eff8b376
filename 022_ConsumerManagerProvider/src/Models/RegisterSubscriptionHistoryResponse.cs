/*
 * Adds no fields, so only the base Response members carry this reply.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class RegisterSubscriptionHistoryResponse : Response
    {
    }
}
