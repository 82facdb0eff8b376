/*
 * Holds the payment total and the list of payment methods applied.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Payments
    {
        public double total { get; set; }
        public List<Method> methods { get; set; }
    }
}
