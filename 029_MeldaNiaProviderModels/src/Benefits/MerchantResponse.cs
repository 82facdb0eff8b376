/*
 * Holds a merchant's identifiers, name, url, status and attached promotions.
 */
using Consumer.Providers.Application.Models;
using System;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class MerchantResponse : Response
    {
        public string Id { get; set; }

        public string ExternalId { get; set; }

        public string SubscriptionCustomerId { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public bool ShowPromotions { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// CreatedAt cannot be null while UpdatedAt can. Promotions is a sequence of Promotion and
        /// is null unless set.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public IEnumerable<Promotion> Promotions { get; set; }
    }
}
