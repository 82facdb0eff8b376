/*
 * Card transaction data: the authorization code and the acquirer document.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class PaymentTransaction
    {
        public string AuthorizationCode { get; set; }
        public string AcquirerDocument { get; set; }
    }
}
