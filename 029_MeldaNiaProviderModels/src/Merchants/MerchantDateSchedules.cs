/*
 * One date with its list of slot times as TimeSpan values and the spacing between slots.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantDateSchedules
    {
        public DateTime Date { get; set; }

        public IList<TimeSpan> Schedules { get; set; }
        
        public TimeSpan IntervalBetweenSchedules { get; set; }
    }
}
