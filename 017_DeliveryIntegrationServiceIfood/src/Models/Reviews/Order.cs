/*
 * Identifies the order a review refers to, with its creation time.
 */
using System;

namespace DeliveryIntegration.Service.Ifood.Models.Reviews
{
    public class Order
    {
        public string id { get; set; }
        public DateTime createdAt { get; set; }
    }
}
