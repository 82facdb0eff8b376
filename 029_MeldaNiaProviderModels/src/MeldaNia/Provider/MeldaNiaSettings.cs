/*
 * Holds one base address per remote API area. Services append their route segments straight onto
 * these strings, so an address ending in a slash yields a doubled slash.
 */
namespace MeldaNia.Provider
{
    public class MeldaNiaSettings
    {
        public string BenefitsApiAddress { get; set; }        
        public string CatalogApiAddress { get; set; }        
        public string LogisticsApiAddress { get; set; }        
        public string MeldaNiaApiAddress { get; set; }        
        public string MerchantsApiAddress { get; set; }        
        public string PollingApiAddress { get; set; }        
        public string SalesApiAddress { get; set; }
    }
}
