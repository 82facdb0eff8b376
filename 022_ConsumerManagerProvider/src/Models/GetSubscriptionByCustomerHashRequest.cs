/*
 * Bearer-authenticated Form GET that has no hash field of its own. Besides the access token,
 * IncludeChildren is its only input.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class GetSubscriptionByCustomerHashRequest : Request
	{
		public bool IncludeChildren { get;  set; }

        public GetSubscriptionByCustomerHashRequest(string accessToken, bool includeChildren)
		{
			ContentType = ContentType.Form;
			Method = RequestMethod.Get;

			AddBearerAuthentication(accessToken);

			IncludeChildren = includeChildren;
		}
    }
}
