/*
 * Reads the hub URL and both API keys from app settings once, at type initialization. The API key
 * and environment name are then chosen on each access from Sandbox.IsSandbox.
 */
using System.Configuration;

namespace CALVONO.Common.PaymentHub
{
    public static class PaymentHubConfigurations
    {
        public static readonly string PaymentHubApiUrl = ConfigurationManager.AppSettings["PaymentHubApiUrl"];
        /// <summary>
        /// A missing setting falls back to fixed text rather than null.
        /// </summary>
        private static readonly string PaymentHubApiKeySandBox = ConfigurationManager.AppSettings["PaymentHubApiKeySandbox"] ?? "YOUR_SANDBOX_API_KEY";
        private static readonly string PaymentHubApiKeyProduction = ConfigurationManager.AppSettings["PaymentHubApiKeyProduction"] ?? "YOUR_PRODUCTION_API_KEY";

        public static string EnvironmentName => Sandbox.IsSandbox ? "Sandbox" : "Production";

        public static string PaymentHubApiKey => (Sandbox.IsSandbox) ? PaymentHubApiKeySandBox : PaymentHubApiKeyProduction;
    }
}
