/*
 * One payment method of an order, with its value and optional card or cash details.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Method
    {
        public string method { get; set; }
        public string type { get; set; }
        public double value { get; set; }
        /// <summary>
        /// A null card or cash is left out of the written JSON.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public Card card { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public Cash cash { get; set; }
    }
}
