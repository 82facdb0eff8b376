/*
 * One weekly coupon window: a System.DayOfWeek plus start and end times held as TimeSpan values,
 * unlike the string times in PromotionSchedule.
 */
using System;

namespace MeldaNia.Provider.Models.Benefits
{
    public class CouponSchedule
    {
        public int Id { get; set; }

        public int CouponId { get; set; }

        public int ExternalId { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }
    }
}
