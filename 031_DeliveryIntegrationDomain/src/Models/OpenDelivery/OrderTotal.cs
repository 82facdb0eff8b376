/*
 * Order totals as PriceCurrency values for items, other fees, discount and order amount; nothing
 * here computes one from the others.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class OrderTotal
    {
        public PriceCurrency ItemsPrice { get; set; }
        public PriceCurrency OtherFees { get; set; }
        public PriceCurrency Discount { get; set; }
        public PriceCurrency OrderAmount { get; set; }
    }
}
