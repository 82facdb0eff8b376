/*
 * Formats a time span as hours:minutes:seconds.
 */
using System;

namespace CALVONO.Common.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// hh shows only the hours part, so days are dropped: 1 day 2 hours prints "02:00:00".
        /// </summary>
        public static string ToStringHMS(this TimeSpan self)
            => self.ToString(@"hh\:mm\:ss");
    }
}
