using System;
using Consumer.Core.Json;
using MeldaNia.ApiServices.Api;
using MeldaNia.Provider;
using CALVONO.Common;

namespace Consumer.Services.PedidoOnline
{
    /// <summary>
    /// Picks the MeldaNia endpoint set: sandbox builds try a local override file first, and
    /// everything else uses production.
    /// </summary>
    public static class MeldaNiaApiConfig
    {
        public static MeldaNia.Provider.MeldaNiaSettings GetApiSettings()
        {
            // In sandbox, a developer can point the client at other hosts by placing
            // MeldaNiaApiSettings.config under LocalApplicationData\CALVONO
            // Tecnologia\CreateInstall.
            if (Sandbox.IsSandbox)
            {
                try
                {
                    var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // The file must hold JSON matching MeldaNiaSettings. Each address it leaves
                    // out keeps whatever value deserialization gives it; the built-in sandbox
                    // addresses are not merged in.
                    var modelJson = JsonConverter.Deserialize<MeldaNiaSettings>(System.IO.File.ReadAllText(System.IO.Path.Combine(localAppData, "CALVONO Tecnologia\\CreateInstall", "MeldaNiaApiSettings.config")));

                    return modelJson;
                }
                catch (Exception)
                {
                    return GetApiSettingsSandbox();
                }
            }
            
            return GetApiSettingsProduction();

        }

        /// <summary>
        /// The main MeldaNia address always comes from MeldaniaApi.GetApiUrl() rather than a
        /// literal, so it follows that class's own environment choice. The other addresses are
        /// fixed per environment.
        /// </summary>
        private static MeldaNiaSettings GetApiSettingsSandbox()
        {
            return new MeldaNiaSettings()
            {
                BenefitsApiAddress = "https://meldania-benefits-sandbox.api.example/api/v1",
                CatalogApiAddress = "https://meldania-catalog-sandbox.api.example/api/v1",
                LogisticsApiAddress = "https://meldania-logistics-sandbox.api.example/api/v1",

                MeldaNiaApiAddress = MeldaniaApi.GetApiUrl(),
                PollingApiAddress = "https://meldania-polling-sandbox.api.example/api/v1",
                MerchantsApiAddress = "https://meldania-merchants-sandbox.api.example/api/v1"
            };
        }

        /// <summary>
        /// Same layout as the sandbox and production sets, but pointing at the beta hosts.
        /// </summary>
        private static MeldaNiaSettings GetApiSettingsBeta()
        {
            return new MeldaNiaSettings()
            {
                BenefitsApiAddress = "https://meldania-benefits-beta.api.example/api/v1",
                CatalogApiAddress = "https://meldania-catalog-beta.api.example/api/v1",
                LogisticsApiAddress = "https://meldania-logistics-beta.api.example/api/v1",

                MeldaNiaApiAddress = MeldaniaApi.GetApiUrl(),
                PollingApiAddress = "https://meldania-polling-beta.api.example/api/v1",
                MerchantsApiAddress = "https://meldania-merchants-beta.api.example/api/v1"
            };
        }

        private static MeldaNiaSettings GetApiSettingsProduction()
        {
            return new MeldaNiaSettings()
            {
                BenefitsApiAddress = "https://meldania-benefits.api.example/api/v1",
                CatalogApiAddress = "https://meldania-catalog.api.example/api/v1",
                // MELDANIA_LOGISTICS_ADDRESS / MELDANIA_POLLING_ADDRESS, when set, point these at another host (a local stand-in).
                LogisticsApiAddress = Environment.GetEnvironmentVariable("MELDANIA_LOGISTICS_ADDRESS") ?? "https://meldania-logistics.api.example/api/v1",

                MeldaNiaApiAddress = MeldaniaApi.GetApiUrl(),
                PollingApiAddress = Environment.GetEnvironmentVariable("MELDANIA_POLLING_ADDRESS") ?? "https://meldania-polling.api.example/api/v1",
                MerchantsApiAddress = "https://meldania-merchants.api.example/api/v1"
            };
        }
    }
}
