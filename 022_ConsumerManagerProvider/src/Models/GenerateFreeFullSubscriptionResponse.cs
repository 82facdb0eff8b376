/*
 * Reply carrying only the hash of the subscription that was generated.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GenerateFreeFullSubscriptionResponse : Response
    {
        public string GeneratedSubscriptionHash { get; set; }
    }
}
