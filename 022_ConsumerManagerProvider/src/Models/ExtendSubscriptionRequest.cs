/*
 * Builds a bearer-authenticated JSON POST for a subscription extension. Its only body field is
 * EmailHash, stored exactly as the caller passes it.
 */
using Consumer.Providers.Application.Models;
using System;

namespace Consumer.Manager.Provider.Models
{
	public class ExtendSubscriptionRequest : Request
	{
		public String EmailHash { get; set; }

        public ExtendSubscriptionRequest(string accessToken, String emailHash)
        {
			ContentType = ContentType.Json;
			Method = RequestMethod.Post;

			AddBearerAuthentication(accessToken);

			EmailHash = emailHash;
		}
	}
}
