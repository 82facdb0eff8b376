/*
 * Takeout details; Mode defaults to TakeoutModes.Default, and the time is a string marked with
 * StringDateTime.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class Takeout
    {
        public string Mode { get; set; } = TakeoutModes.Default;

        [StringDateTime()]
        public string TakeoutDateTime { get; set; }
    }
}
