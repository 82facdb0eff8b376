/*
 * Builds the order body that PostOrder serializes to JSON: customer, delivery, items, payments and
 * metadata. Metadata carries an amount whose value and currency are both strings, unlike the
 * numeric prices elsewhere.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class ShippingOrderRequest
    {
        public Customer customer { get; set; }
        public Delivery delivery { get; set; }
        public List<Item> items { get; set; }
        public Payments payments { get; set; }
        public Metadata metadata { get; set; }

    }

    public class Metadata
    {
        public AmountHandshake amount { get; set; }
    }

    public class AmountHandshake
    {
        public string value { get; set; }
        public string currency { get; set; }
    }
}
