/*
 * One option inside a MerchantItemGroup, linked by ItemGroupId. It holds a price, an optional
 * promo price, quantity bounds and the answer texts for customer and merchant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MeldaNia.Provider.Models.Catalog
{
    public class MerchantItemOptionGroup
    {
        /// <summary>
        /// Defaults to the local time at construction.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;

        public MerchantItemOptionGroup()
        {
        }

        public string Id { get; set; }

        public string ItemGroupId { get; set; }

        public string MerchantId { get; set; }

        public string ItemId { get; set; }

        public decimal? Quantity { get; set; }

        public decimal Price { get; set; }

        public int? OptionExternalId { get; set; }

        [StringLength(40)]
        public string AnswerForCustomer { get; set; }

        [StringLength(40)]
        public string AnswerForMerchant { get; set; }

        public decimal MinQty { get; set; }

        public decimal MaxQty { get; set; }

        public decimal MultipleOf { get; set; }

        public decimal? PromoPrice { get; set; }

        public string Description { get; set; }

        public int SortIndex { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        /// <summary>
        /// Points to a full MerchantItem, whose own ItemGroups can hold further options, so option
        /// trees can nest to any depth.
        /// </summary>
        public MerchantItem ItemChild { get; set; }
    }
}
