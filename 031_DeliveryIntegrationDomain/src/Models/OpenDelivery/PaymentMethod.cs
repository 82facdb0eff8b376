/*
 * One payment method; Type defaults to PaymentTypes.Prepaid, so a pending payment must set it
 * explicitly.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class PaymentMethod
    {
        public decimal Value { get; set; }

        /// <summary>
        /// Currency must be exactly three uppercase letters: "BRL" passes, "brl" fails, and null
        /// fails Required.
        /// </summary>
        [Required()]
        [RegularExpression(@"^[A-Z]{3}$")]
        public string Currency { get; set; }

        public string Method { get; set; }

        public string Brand { get; set; }

        public string MethodInfo { get; set; }

        public string Type { get; set; } = PaymentTypes.Prepaid;

        public PaymentTransaction Transaction { get; set; }

        public decimal ChangeFor { get; set; }
    }
}
