/*
 * Bearer-authenticated Form GET for one subscription, chosen by SubscriptionHash. The constructor
 * sets the transport details before storing the hash.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class GetSubscriptionRequest : Request
	{
		public string SubscriptionHash { get; set; }

		public GetSubscriptionRequest(string accessToken, string subscriptionHash)
        {
			ContentType = ContentType.Form;
			Method = RequestMethod.Get;

			AddBearerAuthentication(accessToken);

			SubscriptionHash = subscriptionHash;
		}
	}
}
