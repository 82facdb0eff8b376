/*
 * Deserializes a store status reply. Each entry carries an availability flag and state text plus a
 * list of Validation entries, and each Validation has its own state and a StatusMessage of title,
 * subtitle and description. The lowercase property names serve directly as the JSON keys.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    /// <summary>
    /// State of one operation/sales channel of the store, with the checks behind it.
    /// </summary>
    public class MerchantStatusResponse
    {
        public string operation { get; set; }
        public string salesChannel { get; set; }
        public bool available { get; set; }
        public string state { get; set; }
        public StatusMessage message { get; set; }
        public List<Validation> validations { get; set; }
    }

    public class Validation
    {
        public string id { get; set; }
        public string code { get; set; }
        public string state { get; set; }
        public StatusMessage message { get; set; }
    }

    public class StatusMessage
    {
        public string title { get; set; }
        public string subtitle { get; set; }
        public string description { get; set; }
    }
}
