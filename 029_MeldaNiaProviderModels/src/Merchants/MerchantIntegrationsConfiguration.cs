/*
 * Per-merchant string identifiers and keys for Google Tag Manager, Google Analytics, Google site
 * verification, Google Maps, a Facebook pixel and OneSignal, returned inside GetMerchantResponse.
 */
namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantIntegrationsConfiguration
    {
        public string GoogleTagManagerId { get; set; }

        public string GoogleAnalyticsId { get; set; }

        public string GoogleSiteVerification { get; set; }

        public string GoogleMapsApiKey { get; set; }

        public string FacebookPixelId { get; set; }
        
        public string OneSignalAppId { get; set; }

        public string OneSignalRestApiKey { get; set; }
    }
}
