/*
 * Plain data shapes for order content: a customer, a delivery address and order items, with no
 * behaviour of their own. OrderItem refers to itself through Items and ParentId, so items can form
 * a tree of nested entries.
 */
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Sales
{
    public class Customer
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string SurName { get; set; }

        public string Email { get; set; }

        public string Document { get; set; }

        public string Phone { get; set; }

        public string LoginSource { get; set; }

        public string PushMessagingId { get; set; }
    }

    public class DeliveryAddress
    {
        public long Id { get; set; }

        public string ContactName { get; set; }

        public string Phone { get; set; }

        public string Notes { get; set; }

        public bool IsMain { get; set; }

        public string ZipCode { get; set; }

        public string Street { get; set; }

        public string Number { get; set; }

        public string Complement { get; set; }

        public string Reference { get; set; }

        public string District { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// Nullable, so a missing coordinate is null rather than 0, which would be a real point.
        /// </summary>
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        /// <summary>
        /// A second, separately nullable coordinate pair; either pair may be set without the other.
        /// </summary>
        public double? ManualLatitude { get; set; }

        public double? ManualLongitude { get; set; }
    }

    public class OrderItem
    {
        public long Id { get; set; }

        /// <summary>
        /// Null for a top-level item; nested entries may hold their parent's Id here.
        /// </summary>
        public long? ParentId { get; set; }

        public long? MerchantItemId { get; set; }

        public string MerchantItemGuid { get; set; }

        public int ProductTypeId { get; set; }

        public string ProductTypeName { get; set; }

        public int CategoryId { get; set; }

        public string CategoryName { get; set; }

        public int ProductId { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// Decimal rather than integer, so a fractional quantity such as 0.5 can be stored.
        /// </summary>
        public decimal Quantity { get; set; }

        public decimal UnitCostPrice { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal SalePrice { get; set; }

        /// <summary>
        /// The nullable price fields and PromoPriceType stay null when unset, unlike UnitPrice and
        /// SalePrice, which default to 0.
        /// </summary>
        public decimal? MinPrice { get; set; }

        public bool IsPromo { get; set; }

        public string PromoId { get; set; }

        public decimal? PromoPrice { get; set; }

        public PromotionPriceType? PromoPriceType { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Child items of the same type, with no depth limit in these classes; nothing initialises
        /// the collection, so it can be null.
        /// </summary>
        public IEnumerable<OrderItem> Items { get; set; }
    }
}
