/*
 * Holds one coupon with its validity window, purchase limits, discount value, and the schedules
 * and items it applies to. The order minimum and the quantity limits are nullable, so they can be
 * absent.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class Coupon
    {
        public long Id { get; set; }

        public int ExternalId { get; set; }

        public string Name { get; set; }

        public DateTime StartsAt { get; set; }

        public DateTime EndsAt { get; set; }

        public bool Enabled { get; set; }

        public bool OnlyFirstPurchase { get; set; }

        public decimal? MinimumOrderPrice { get; set; }

        public int? GeneralQtyLimit { get; set; }

        public int? CustomerQtyLimit { get; set; }

        public decimal Value { get; set; }

        public string Description { get; set; }

        public bool Hidden { get; set; }

        public string DiscountType { get; set; }

        public string ApplyType { get; set; }

        /// <summary>
        /// Schedules and Items have no initialiser, so they stay null until assigned.
        /// </summary>
        public IList<CouponSchedule> Schedules { get; set; }

        public IList<CouponItem> Items { get; set; }
    }
}
