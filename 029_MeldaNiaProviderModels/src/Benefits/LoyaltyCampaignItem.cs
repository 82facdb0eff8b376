/*
 * An order item sent with the loyalty campaign requests, with quantity, sale price and optional
 * per-unit points.
 */
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class LoyaltyCampaignItem
    {
        public long Id { get; set; }

        public long? ParentId { get; set; }

        public string MerchantItemId { get; set; }

        public string ProductType { get; set; }

        public string ProductName { get; set; }

        public int ProductDetailsId { get; set; }

        public decimal Quantity { get; set; }

        public decimal SalePrice { get; set; }

        public decimal? UnitPoints { get; set; }

        public long? LoyaltyCampaignId { get; set; }

        /// <summary>
        /// Items holds the same type, so an item can carry child items as a tree. ParentId is
        /// nullable, and Items stays null unless set.
        /// </summary>
        public IList<LoyaltyCampaignItem> Items { get; set; }
    }
}
