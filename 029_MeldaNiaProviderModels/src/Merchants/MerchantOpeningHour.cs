namespace MeldaNia.Provider.Models.Merchants
{
    /// <summary>
    /// One opening window as the platform returns it; same fields as PublishMerchantOpeningHour.
    /// </summary>
    public class MerchantOpeningHour
    {
        public int DayOfWeek { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }
    }
}
