/*
 * Sponsor name codes, each the uppercase form of its property name; SponsorshipValue.Name starts
 * as Marketplace.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public static class SponsorshipValueNames
    {
        public static string Marketplace { get { return "MARKETPLACE"; } }

        public static string Merchant { get { return "MERCHANT"; } }

        public static string Chain { get { return "CHAIN"; } }
    }
}
