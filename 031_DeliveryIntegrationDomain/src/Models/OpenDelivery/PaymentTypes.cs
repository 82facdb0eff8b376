/*
 * Payment type codes; PaymentMethod.Type defaults to Prepaid.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public static class PaymentTypes
    {
        public static string Prepaid { get { return "PREPAID"; } }

        public static string Pending { get { return "PENDING"; } }
    }
}
