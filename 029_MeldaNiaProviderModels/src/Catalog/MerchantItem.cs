/*
 * A merchant's catalog item with external ids, prices, sales channel flags, counts of complements
 * and questions, and timestamps. Navigation properties lead to its category, type, size and option
 * groups. The keys CategoryId, ItemTypeId and SizeId sit beside the matching objects, and nothing
 * in this class keeps them in step.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog
{
    public class MerchantItem
    {
        /// <summary>
        /// ItemGroups starts as an empty list, so groups can be added without a null check.
        /// Category, ItemType and Size stay null.
        /// </summary>
        public MerchantItem()
        {
            ItemGroups = new List<MerchantItemGroup>();
        }

        #region Properties

        public string Id { get; set; }

        public string MerchantId { get; set; }

        public int ProductDetailsExternalId { get; set; }

        public int ProductExternalId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string CategoryId { get; set; }

        public int ItemTypeId { get; set; }

        public string SizeId { get; set; }

        public decimal CostPrice { get; set; }

        public decimal SalePrice { get; set; }

        public decimal MinPrice { get; set; }

        /// <summary>
        /// StringLength only reports values longer than three characters when DataAnnotations
        /// validation runs; it does not shorten the string.
        /// </summary>
        [StringLength(3)]
        public string MeasureUnit { get; set; }

        public bool InternalOnly { get; set; }

        public int SortIndex { get; set; }

        public bool HasPhoto { get; set; }

        public bool SellOnline { get; set; }

        public bool SellLocal { get; set; }

        public int ComplementsQty { get; set; }

        public int QuestionsQty { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        #endregion Properties

        #region Navigation Properties

        public MerchantCategory Category { get; set; }

        public IList<MerchantItemGroup> ItemGroups { get; set; }

        public MerchantItemType ItemType { get; set; }

        public MerchantSize Size { get; set; }

        #endregion Navigation Properties
    }
}
