/*
 * Describes a POST request with UTF-8 JSON content carrying a sequence of promotions. The sequence
 * has no constructor parameter and is assigned after construction.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class PublishPromotionsRequest : Request
    {
        public IEnumerable<Promotion> Promotions { get; set; }

        public PublishPromotionsRequest(string accessToken) : this()
        {
            base.AddBearerAuthentication(accessToken);
        }

        public PublishPromotionsRequest()
        {
            base.ContentType = ContentType.JsonUTF8;
            base.Method = RequestMethod.POST;
        }
    }
}
