/*
 * Payment method codes as string properties. Unlike PaymentBrands, no method lists them, so any
 * check against this set must name each property.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public static class PaymentMethds
    {
        public static string Credit { get { return "CREDIT"; } }

        public static string Debit { get { return "DEBIT"; } }

        public static string MealVoucher { get { return "MEAL_VOUCHER"; } }

        public static string FoodVoucher { get { return "FOOD_VOUCHER"; } }

        public static string DigitalWallet { get { return "DIGITAL_WALLET"; } }

        public static string Pix { get { return "PIX"; } }

        public static string Cash { get { return "CASH"; } }

        /// <summary>
        /// CreditDebit is a code of its own, so comparing it against Credit or Debit does not
        /// match.
        /// </summary>
        public static string CreditDebit { get { return "CREDIT_DEBIT"; } }

        public static string Coupon { get { return "COUPON"; } }

        public static string Redeem { get { return "REDEEM"; } }

        public static string PrepaidRedeem { get { return "PREPAID_REDEEM"; } }

        public static string Other { get { return "OTHER"; } }
    }
}
