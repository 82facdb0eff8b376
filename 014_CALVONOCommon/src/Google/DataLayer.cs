/*
 * Plain data classes nest a purchase record: DataLayer carries an event name and an Ecommerce,
 * whose Purchase holds one ActionField with order-level totals and a list of Product lines. They
 * hold no logic and only carry values.
 */
using System.Collections.Generic;

namespace CALVONO.Common.Google
{
    public class DataLayer
    {
        /// <summary>
        /// The @ prefix lets the C# keyword event serve as the property name, which is still event.
        /// </summary>
        public string @event { get; set; }
        public Ecommerce ecommerce { get; set; }
    }

    public class ActionField
    {
        public string id { get; set; }
        public string affiliation { get; set; }
        public string revenue { get; set; }
        public string tax { get; set; }
        public string shipping { get; set; }
        public string coupon { get; set; }
        public string dimension1 { get; set; }
    }
    
    public class Product
    {
        public string name { get; set; }
        public string id { get; set; }
        public string price { get; set; }
        public string brand { get; set; }
        public string category { get; set; }
        public string variant { get; set; }
        /// <summary>
        /// Quantity is the only numeric member; prices, revenue, tax and shipping are kept as
        /// strings.
        /// </summary>
        public int quantity { get; set; }
    }

    public class Purchase
    {
        public ActionField actionField { get; set; }
        public List<Product> products { get; set; }
    }

    public class Ecommerce
    {
        public Purchase purchase { get; set; }
    }

}
