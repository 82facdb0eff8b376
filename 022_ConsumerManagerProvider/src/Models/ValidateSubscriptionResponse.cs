/*
 * Reply with a single flag, IsValid, which is false unless set.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class ValidateSubscriptionResponse
        : Response
    {
        public bool IsValid { get; set; }
    }
}
