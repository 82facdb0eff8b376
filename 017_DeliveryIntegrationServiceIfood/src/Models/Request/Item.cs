/*
 * Describes one ordered item for a shipping order request: its identifiers and external code,
 * quantity, unit, options and total price figures as doubles, and the options chosen for it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Item
    {
        public string id { get; set; }
        public string name { get; set; }
        public string externalCode { get; set; }
        public int quantity { get; set; }
        public double unitPrice { get; set; }
        public double price { get; set; }
        public double optionsPrice { get; set; }
        public double totalPrice { get; set; }
        public List<Option> options { get; set; }
    }
}
