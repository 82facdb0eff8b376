/*
 * Single delivery area result: identifiers, price, delivery time in minutes and an optional pause
 * window.
 */
using System;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics
{
    public class GetMerchantDeliveryAreaByCustomerResponse : Response
    {
        public string Id { get; set; }

        public int ExternalId { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public int DeliveryTimeMinutes { get; set; }

        /// <summary>
        /// Both pause bounds are nullable, and nothing here requires the start to come before the
        /// end.
        /// </summary>
        public DateTime? TemporaryPauseStart { get; set; }

        public DateTime? TemporaryPauseEnd { get; set; }
    }
}
