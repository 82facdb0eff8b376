/*
 * Builds a bearer-authenticated JSON POST that records one history entry for a subscription: the
 * subscription id, an event id and a free-text description, all stored exactly as passed.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class RegisterSubscriptionHistoryRequest : Request
	{
		public int SubscriptionId { get; set; }
		public int EventId { get; set; }
		public string Description { get; set; }

        public RegisterSubscriptionHistoryRequest(string accessToken, int subscriptionId, int eventId, string description)
		{
			ContentType = ContentType.Json;
			Method = RequestMethod.Post;

			AddBearerAuthentication(accessToken);

			SubscriptionId = subscriptionId;
			EventId = eventId;
			Description = description;
		}
	}
}
