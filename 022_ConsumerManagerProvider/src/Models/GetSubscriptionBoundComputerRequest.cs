/*
 * Bearer-authenticated Form GET asking which computer is bound to the subscription named by
 * SubscriptionHash. The hash is stored unchecked.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class GetSubscriptionBoundComputerRequest : Request
	{
		public string SubscriptionHash { get; set; }
        public GetSubscriptionBoundComputerRequest(string accessToken, string subscriptionHash)
		{
			ContentType = ContentType.Form;
			Method = RequestMethod.Get;

			AddBearerAuthentication(accessToken);

			SubscriptionHash = subscriptionHash;
		}
	}
}
