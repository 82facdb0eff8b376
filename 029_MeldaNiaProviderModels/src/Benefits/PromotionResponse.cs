/*
 * Holds one promotion's id, name, enabled flag, schedules and products. Unlike Promotion, it
 * carries no VisibleLevel.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class PromotionResponse : Response
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public IList<PromotionSchedule> Schedules { get; set; }

        public IList<PromotionProduct> Products { get; set; }
    }
}
