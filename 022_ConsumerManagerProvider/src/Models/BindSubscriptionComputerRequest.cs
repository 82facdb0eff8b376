/*
 * Carries a JSON POST body that asks for the subscription identified by SubscriptionHash to be
 * bound to NewComputerHash. The caller's access token goes into bearer authentication, and ByPass
 * is passed through unchanged.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class BindSubscriptionComputerRequest : Request
	{
		public string SubscriptionHash { get; set; }
		public string NewComputerHash { get; set; }
		public bool ByPass { get; set; }

		public BindSubscriptionComputerRequest(string accessToken, string subscriptionHash, string newComputerHash, bool byPass)
		{
			ContentType = ContentType.Json;
			Method = RequestMethod.Post;

			AddBearerAuthentication(accessToken);

			SubscriptionHash = subscriptionHash;
			NewComputerHash = newComputerHash;
			ByPass = byPass;
		}
	}
}
