/*
 * Carries the same coupon fields, with the same types, as Coupon, but derives from Response so it
 * can be used where a Response is expected. Neither type derives from the other, so moving data
 * between them means copying each property.
 */
using Consumer.Providers.Application.Models;
using System;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class CouponResponse : Response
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

        public IList<CouponSchedule> Schedules { get; set; }

        public IList<CouponItem> Items { get; set; }

        /// <summary>
        /// The empty constructor leaves Schedules and Items null, and StartsAt and EndsAt at
        /// DateTime.MinValue, until they are set.
        /// </summary>
        public CouponResponse()
        {
        }
    }
}
