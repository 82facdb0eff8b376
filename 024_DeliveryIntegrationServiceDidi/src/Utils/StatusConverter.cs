/*
 * Translates an order status string from the platform into the shared StatusOrderIntegration enum
 * through a fixed three-entry table.
 */
using DeliveryIntegration.Domain.Enumerators;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Didi.Utils
{
    public static class StatusConverter
    {
        // Didi to iFood status mapping
        private static readonly Dictionary<string, StatusOrderIntegration> DidiToIfoodStatusMap = new Dictionary<string, StatusOrderIntegration>
    {
        { "orderNew", StatusOrderIntegration.Placed },
        { "orderFinish", StatusOrderIntegration.Concluded },
        { "orderCancel", StatusOrderIntegration.Cancelled }
    };

        /// <summary>
        /// The lookup is exact and case-sensitive, so "ordernew" or any unlisted status gives
        /// Other. A null status throws ArgumentNullException from the dictionary.
        /// </summary>
        public static StatusOrderIntegration ConverterStatus(string didiStatus)
        {
            return DidiToIfoodStatusMap.TryGetValue(didiStatus, out var iFoodStatus) ? iFoodStatus : StatusOrderIntegration.Other;
        }
    }
}
