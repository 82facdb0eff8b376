/*
 * Builds a bearer-authenticated JSON POST that records a subscription's answer to one up-sell
 * offer: Accept is true when the offer is accepted and false otherwise.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class SaveAnswerUpSellOfferRequest : Request
	{
		public int UpSellOfferId {get; set;}
        public int SubscriptionId { get; set; }
		public bool Accept { get; set; }

		public SaveAnswerUpSellOfferRequest(string accessToken, int upSellOfferId, int subscriptionId, bool accept)
		{
			ContentType = ContentType.Json;
			Method = RequestMethod.Post;

			AddBearerAuthentication(accessToken);

			UpSellOfferId = upSellOfferId;
			SubscriptionId = subscriptionId;
			Accept = accept;
		}

	}
}
