/*
 * A weekly promotion window whose start and end times are plain strings.
 */
namespace MeldaNia.Provider.Models.Benefits
{
    public class PromotionSchedule
    {
        public System.DayOfWeek DayOfWeek { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }
    }
}
