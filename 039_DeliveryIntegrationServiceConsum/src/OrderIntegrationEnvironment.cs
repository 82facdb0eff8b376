/*
 * Chooses the order integration hub host for the consumer services: production or sandbox by the
 * settings flag, unless OrderIntegrationHubUrl is set.
 */
using DeliveryIntegration.Domain.Models;

namespace DeliveryIntegration.Service.Consumer
{
    public static class OrderIntegrationEnvironment
    {
        public static string UrlLocal => "https://localhost:7003";

        public static string UrlSandBox => "https://orderintegrationhub-sandbox.partner-apis.example";

        public static string UrlProduction => "https://orderintegrationhub.partner-apis.example";

        public static string GetUrl(ConsumerSettingsModel settings)
        {
            var result = UrlProduction;

            if (!settings.ProductionEnvironment)
                result = UrlSandBox;

            // ConsumerSettingsModel.OrderIntegrationHubUrl, when set, names another host (a local stand-in).
            if (!string.IsNullOrEmpty(settings.OrderIntegrationHubUrl))
                result = settings.OrderIntegrationHubUrl.TrimEnd('/');

            return result;
        }
    }
}
