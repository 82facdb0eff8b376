/*
 * Bearer-authenticated Form GET for up-sell offers matching a set of integer Ids. The sequence
 * reference is stored as passed, without copying.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models
{
    public class GetUpSellOfferRequest : Request
    {
		public IEnumerable<int> Ids { get; set; }

		public GetUpSellOfferRequest(string accessToken, IEnumerable<int> ids)
		{
			ContentType = ContentType.Form;
			Method = RequestMethod.Get;

			AddBearerAuthentication(accessToken);

			Ids = ids;
		}
	}
}
