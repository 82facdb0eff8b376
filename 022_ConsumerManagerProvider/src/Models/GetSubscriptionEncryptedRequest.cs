/*
 * Bearer-authenticated Form GET for the encrypted form of the subscription named by
 * SubscriptionHash. It has the same shape as GetSubscriptionRequest.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class GetSubscriptionEncryptedRequest : Request
	{
		public string SubscriptionHash { get; set; }

        public GetSubscriptionEncryptedRequest(string accessToken, string subscriptionHash)
        {
			ContentType = ContentType.Form;
			Method = RequestMethod.Get;

			AddBearerAuthentication(accessToken);

			SubscriptionHash = subscriptionHash;
        }
	}
}
