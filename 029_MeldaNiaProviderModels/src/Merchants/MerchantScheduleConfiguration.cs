/*
 * Scheduling rules for a merchant: two allow flags, an interval between schedules and an order
 * limit per interval.
 */
namespace MeldaNia.Provider.Models.Merchants;

public class MerchantScheduleConfiguration
{
    public bool SchedulingOrdersAllowed { get; set; }

    public bool SchedulingOrdersOnClosedAllowed { get; set; }

    public int IntervalBetweenSchedules { get; set; }

    public int MaximumQuantityOfScheduledOrdersPerInterval { get; set; }
}
