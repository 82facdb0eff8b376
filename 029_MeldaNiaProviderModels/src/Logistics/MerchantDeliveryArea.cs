/*
 * Delivery area record used by the region and merchant area responses and by the publish request.
 * It holds a price, a delivery time, an optional pause window, and its shape as a polygon plus zip
 * code ranges.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Logistics
{
    public class MerchantDeliveryArea
    {
        public string Id { get; set; }

        public int ExternalId { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public MerchantDeliveryAreaPolygon AreaPolygon { get; set; }

        public IEnumerable<MerchantDeliveryAreaZipCode> ZipCodes { get; set; }

        public DateTime CreatedAt { get; set; }

        public int DeliveryTimeMinutes { get; set; }

        public DateTime? TemporaryPauseStart { get; set; }

        public DateTime? TemporaryPauseEnd { get; set; }
    }
}
