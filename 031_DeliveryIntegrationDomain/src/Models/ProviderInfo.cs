/*
 * Provider record: short id, names, document number, enabled flag and logo address, with no logic.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class ProviderInfo
    {
        public short ID { get; set; }
        public string Name { get; set; }
        public string CompleteName { get; set; }
        public string DocumentNumber { get; set; }
        public bool Enabled { get; set; }
        public string LogoUrl { get; set; }
    }
}
