/*
 * Merchant record on the polling side: identifiers, location, status, timezone and daylight
 * window, polling and closing timestamps, and opening hours reused from the Merchants namespace.
 */
using Consumer.Providers.Application.Models;
using MeldaNia.Provider.Models.Merchants;
using System;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Polling
{
    public class MerchantResponse : Response
    {
        public string Id { get; set; }

        public string ExternalId { get; set; }

        public string SubscriptionCustomerId { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// Typed as a string here, while PublishMerchantRequest sends the MerchantOrderingMethod
        /// enum.
        /// </summary>
        public string OrderingMethod { get; set; }

        public string Status { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public int? DefaultTimeZone { get; set; }

        /// <summary>
        /// These timestamps are all nullable, so a missing value reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DaylightStartDate { get; set; }

        public DateTime? DaylightEndDate { get; set; }

        public DateTime? NextClosingAt { get; set; }

        public DateTime? LastPollingAt { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public IList<MerchantOpeningHour> OpeningHours { get; set; }
    }
}
