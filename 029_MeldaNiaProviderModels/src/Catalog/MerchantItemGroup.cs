/*
 * A group of choices on an item, typed by GroupingType as questions, complements or combo parts.
 * It holds answer and item quantity limits, and its option entries live in ItemOptionsGroup.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog
{
    public class MerchantItemGroup
    {
        /// <summary>
        /// Set to the local time when the object is built, before the constructor body runs.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;

        /// <summary>
        /// ItemOptionsGroup starts as an empty list, not null.
        /// </summary>
        public MerchantItemGroup()
        {
            ItemOptionsGroup = new List<MerchantItemOptionGroup>();
        }

        public string Id { get; set; }

        public string MerchantId { get; set; }

        public string ItemId { get; set; }

        public int? GroupExternalId { get; set; }

        public GroupingType GroupingType { get; set; }

        public string Name { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Price { get; set; }

        public int? QuestionExternalId { get; set; }

        [StringLength(80)]
        public string Description { get; set; }

        public int SortIndex { get; set; }

        /// <summary>
        /// These min and max limits are nullable, so a missing bound stays null rather than zero.
        /// </summary>
        public int? MinQtyAnswer { get; set; }

        public int? MaxQtyAnswer { get; set; }

        public decimal? MinQtyItems { get; set; }

        public decimal? MaxQtyItems { get; set; }

        public bool IsRequired { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public IList<MerchantItemOptionGroup> ItemOptionsGroup { get; set; }
    }
}
