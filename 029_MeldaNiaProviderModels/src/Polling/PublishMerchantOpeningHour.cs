/*
 * One opening window: the day of week as an int, and start and end as strings.
 */
namespace MeldaNia.Provider.Models.Polling
{
    public class PublishMerchantOpeningHour
    {
        public int DayOfWeek { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }
    }
}
