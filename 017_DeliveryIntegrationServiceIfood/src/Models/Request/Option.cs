/*
 * Describes an option chosen for an item, with its position index, quantity, unit price and price,
 * nested in Item.options.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Option
    {
        public string id { get; set; }
        public string name { get; set; }
        public string externalCode { get; set; }
        public int index { get; set; }
        public int quantity { get; set; }
        public double unitPrice { get; set; }
        public double price { get; set; }
    }
}
