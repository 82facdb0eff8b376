using System;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    /// <summary>
    /// Extension methods para <see cref="TimeSpan"/>
    /// </summary>
    public static class TimeSpanExtensions
    {
        #region Public Methods

        /// <summary>
        /// Gets timespan as string (HH:mm:ss)
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static string ToStringHMS(this TimeSpan self)
        {
            // hh shows only the hours part, 0 to 23, with days dropped and no sign. Example: 1 day
            // 2 h gives "02:00:00".
            return self.ToString(@"hh\:mm\:ss");
        }
        #endregion Public Methods
    }
}
