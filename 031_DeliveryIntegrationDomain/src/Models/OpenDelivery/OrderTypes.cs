/*
 * Order type codes as static properties rather than const, so they cannot be used as switch case
 * labels.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public static class OrderTypes
    {
        public static string Delivery { get { return "DELIVERY"; } }
        public static string Takeout { get { return "TAKEOUT"; } }
        public static string Indoor { get { return "INDOOR"; } }
    }
}
