/*
 * Discount amount with its sponsor name, which defaults to Marketplace, and an optional discount
 * code.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class SponsorshipValue
    {
        public string Name { get; set; } = SponsorshipValueNames.Marketplace;

        public PriceCurrency Amount { get; set; }

        public string DiscountCode { get; set; }
    }
}
