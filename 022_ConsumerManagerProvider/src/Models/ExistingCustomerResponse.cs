/*
 * Reply that reports only whether a matching customer exists.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class ExistingCustomerResponse : Response
    {
        public bool Exists { get; set; }
    }
}
