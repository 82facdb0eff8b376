/*
 * Bearer-authenticated Form GET for up-sell offers tied to a subscription. SubscriptionId is
 * nullable, so a null passes through and is stored unchanged.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetUpSellOfferBySubscriptionIdRequest : Request
    {
		public int? SubscriptionId { get; set; }

        public GetUpSellOfferBySubscriptionIdRequest(string accessToken, int? subscriptionId)
		{
			ContentType = ContentType.Form;
			Method = RequestMethod.Get;

			AddBearerAuthentication(accessToken);

			SubscriptionId = subscriptionId;
		}
    }
}
