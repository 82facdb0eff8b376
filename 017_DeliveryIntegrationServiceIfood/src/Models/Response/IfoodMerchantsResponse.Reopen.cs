/*
 * Holds two response shapes: Reopenable flags whether an identified, typed entry can reopen, and
 * Message carries title, subtitle and description text.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class Reopenable
    {
        public string identifier { get; set; }
        public string type { get; set; }
        public bool reopenable { get; set; }
    }
    public class Message
    {
        public string title { get; set; }
        public string subtitle { get; set; }
        public string description { get; set; }
    }
}
