/*
 * One product's promotional value, whose meaning depends on ValueType.
 */
using System;

namespace MeldaNia.Provider.Models.Benefits
{
    public class PromotionProduct
    {
        public string Id { get; set; }

        public decimal Value { get; set; }

        public PromotionProductValueType ValueType { get; set; }
    }
}
