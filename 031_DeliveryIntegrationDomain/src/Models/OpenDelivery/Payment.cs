/*
 * Payment split into prepaid and pending decimal amounts, plus the list of methods used.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class Payment
    {
        public decimal Prepaid { get; set; }
        public decimal Pending { get; set; }
        public List<PaymentMethod> Methods { get; set; }
    }
}
