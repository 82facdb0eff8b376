/*
 * Scheduled time window, with start and end kept as strings marked with StringDateTime.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class Schedule
    {
        [StringDateTime()]
        public string ScheduledDateTimeStart { get; set; }

        [StringDateTime()]
        public string ScheduledDateTimeEnd { get; set; }
    }
}
