/*
 * Takeout mode codes; Takeout.Mode starts as Default.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public static class TakeoutModes
    {
        public static string Default { get { return "DEFAULT"; } }

        public static string PickupArea { get { return "PICKUP_AREA"; } }
    }
}
