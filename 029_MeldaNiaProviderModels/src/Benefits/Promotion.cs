/*
 * A promotion with its enabled flag and visibility level, plus the weekly schedules and product
 * values it applies to. Both lists start null.
 */
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class Promotion
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public PromotionVisibleLevel VisibleLevel { get; set; }

        public IList<PromotionSchedule> Schedules { get; set; }

        public IList<PromotionProduct> Products { get; set; }
    }
}
