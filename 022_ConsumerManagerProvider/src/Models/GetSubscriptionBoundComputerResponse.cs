/*
 * ComputerId is nullable, so callers must handle a reply that carries no computer id at all.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class GetSubscriptionBoundComputerResponse : Response
	{
        public int? ComputerId { get; set; }
    }
}
