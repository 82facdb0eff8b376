/*
 * JSON POST describing a merchant to publish: external and subscription ids, name, url, location,
 * timezone, ordering method and opening hours.
 */
using Consumer.Providers.Application.Models;
using MeldaNia.Provider.Models.Merchants;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Polling
{
    public class PublishMerchantRequest : Request
    {
        public string ExternalId { get; set; }

        public string SubscriptionCustomerId { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public int? TimeZone { get; set; }

        public MerchantOrderingMethod OrderingMethod { get; set; }

        public IEnumerable<PublishMerchantOpeningHour> OpeningHours { get; set; }

        /// <summary>
        /// Runs the parameterless constructor first, then adds bearer authentication.
        /// </summary>
        public PublishMerchantRequest(string accessToken) : this() =>
            AddBearerAuthentication(accessToken);

        /// <summary>
        /// Sets only JSON and POST, so an instance built here carries no bearer authentication
        /// unless it is added later.
        /// </summary>
        public PublishMerchantRequest()
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
        }
    }
}
