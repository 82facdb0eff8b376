/*
 * Decimal amount with a three-letter currency that defaults to Currencies.BrasilianReal. The
 * parameterless and value-only constructors keep that default, and only the two-argument
 * constructor replaces it.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class PriceCurrency
    {
        public decimal Value { get; set; }

        [Required()]
        [RegularExpression(@"^[A-Z]{3}$")]
        public string Currency { get; set; } = Currencies.BrasilianReal;

        public PriceCurrency()
        {
        }

        public PriceCurrency(decimal value)
        {
            this.Value = value;
        }

        public PriceCurrency(decimal value, string currency)
        {
            this.Value = value;
            this.Currency = currency;
        }
    }
}
