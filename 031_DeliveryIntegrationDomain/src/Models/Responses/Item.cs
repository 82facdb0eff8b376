/*
 * Marketplace order item in three levels: Item holds Options, and each Option holds
 * Customizations. Item and Option use lowercase property names, while Customization uses
 * PascalCase. All amounts are double. An item has unitPrice, addition, price, optionsPrice and
 * totalPrice; an option and a customization have only unitPrice, addition and price.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Responses
{
    /// <summary>
    /// Order item as the marketplace sends it.
    /// </summary>
    public class Item
    {
        public int index { get; set; }
        public string id { get; set; }
        public string uniqueId { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string externalCode { get; set; }
        public string ean { get; set; }
        public string unit { get; set; }
        public int quantity { get; set; }
        public double unitPrice { get; set; }
        public double addition { get; set; }
        public double price { get; set; }
        public ScalePrice scalePrices { get; set; }
        public double optionsPrice { get; set; }
        public double totalPrice { get; set; }
        public string observations { get; set; }
        public string imageUrl { get; set; }
        public List<Option> options { get; set; }
    }

    public class Option
    {
        public int index { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string groupName { get; set; }
        public string externalCode { get; set; }
        public string ean { get; set; }
        public string unit { get; set; }
        public int quantity { get; set; }
        public double unitPrice { get; set; }
        public double addition { get; set; }
        public double price { get; set; }
        public List<Customization> Customizations { get; set; }
    }

    /// <summary>
    /// Third and deepest level of the item tree; it has no index, ean or unit of its own.
    /// </summary>
    public class Customization
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string GroupName { get; set; }
        public string ExternalCode { get; set; }
        public string Type { get; set; }
        public int Quantity { get; set; }
        public double UnitPrice { get; set; }
        public double Addition { get; set; }
        public double Price { get; set; }

        /// <summary>
        /// The same customization read as an option, so it goes through the option matching.
        /// </summary>
        public Option ToOption()
        {
            // index, ean and unit stay at their defaults (0 and null), and the result's
            // Customizations is null. Converting a customization therefore never yields further
            // nesting.
            return new Option { id = Id, name = Name, groupName = GroupName, externalCode = ExternalCode, type = Type, quantity = Quantity, unitPrice = UnitPrice, addition = Addition, price = Price };
        }
    }
}
