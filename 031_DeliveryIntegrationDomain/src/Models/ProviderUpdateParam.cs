/*
 * ID is a nullable short, so an unset ID stays distinct from 0, and Enabled starts false.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class ProviderUpdateParam
    {
        public short? ID { get; set; }
        public string Name { get; set; }
        public string CompleteName { get; set; }
        public string DocumentNumber { get; set; }
        public bool Enabled { get; set; }
        public string LogoUrl { get; set; }
    }
}
