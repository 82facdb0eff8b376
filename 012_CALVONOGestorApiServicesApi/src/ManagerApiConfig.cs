/*
 * Chooses which base addresses the client uses for three services: the manager API, the iFood
 * gateway and the TecnoSpeed manager. In sandbox mode each address is read from a text file under
 * the local application data folder, and any failure to read them falls back to the built-in
 * sandbox set. Outside sandbox mode the production set is used, and an environment variable can
 * override its manager address. Each of the four factory methods returns a newly built settings
 * object, so a caller can change one without affecting any other caller.
 */
using Consumer.Manager.Provider;
using System;
using System.IO;

namespace CALVONO.Gestor.ApiServices.Api
{
    public static class ManagerApiConfig
    {
        public static ManagerSettings GetApiSettings()
        {
            if (Common.Sandbox.IsSandbox)
            {
                try
                {
                    // The whole file content is used as the address without trimming, so any
                    // trailing newline in the file stays in the address.
                    string managerAddress = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"CALVONO Tecnologia\CreateInstall", "ManagerApi.config"));
                    string gatewayAddress = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"CALVONO Tecnologia\CreateInstall", "IfoodGatewayApi.config"));
                    string tecnoSpeedAddress = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"CALVONO Tecnologia\CreateInstall", "TecnoSpeedManagerApi.config"));

                    return new ManagerSettings()
                    {
                        ManagerApiAddress = managerAddress,
                        IfoodGatewayApiAddress = gatewayAddress,
                        TecnoSpeedManagerApiAddress = tecnoSpeedAddress
                    };
                }
                catch (Exception)
                {
                    // One catch covers all three reads, so if any single file is missing or
                    // unreadable, all three addresses come from the sandbox set rather than a mix
                    // of file and built-in values.
                    return GetApiSettingsSandbox();
                }
            }
            else
            {
                // The beta and localhost sets are never chosen here; a caller has to ask for them
                // directly. MANAGER_API_ADDRESS, when set, points the manager service at another
                // host (a local stand-in).
                var settings = GetApiSettingsProduction();
                // The null-coalescing operator only keeps the production address when the variable
                // is not defined at all.
                settings.ManagerApiAddress = Environment.GetEnvironmentVariable("MANAGER_API_ADDRESS") ?? settings.ManagerApiAddress;
                return settings;
            }
        }

        /// <summary>
        /// Expression-bodied with a target-typed new, so every call yields a separate instance; the
        /// same holds for the localhost, production and beta factories below.
        /// </summary>
        public static ManagerSettings GetApiSettingsSandbox() => new()
        {
            ManagerApiAddress = "https://manager-sandbox.cloudhost.example/api/v1",
            IfoodGatewayApiAddress = "https://ifood-gateway-sandbox.cloudhost.example",
            TecnoSpeedManagerApiAddress = "https://tecnospeed-manager-sandbox.cloudhost.example"
        };

        public static ManagerSettings GetApiSettingsLocalHost() => new()
        {
            ManagerApiAddress = "https://localhost:7797/api/v1",
            IfoodGatewayApiAddress = "https://localhost:7246",
            TecnoSpeedManagerApiAddress = "https://localhost:7277"
        };

        public static ManagerSettings GetApiSettingsProduction() => new()
        {
            ManagerApiAddress = "https://manager.cloudhost.example/api/v1",
            IfoodGatewayApiAddress = "https://ifood-gateway.cloudhost.example",
            TecnoSpeedManagerApiAddress = "https://tecnospeed-manager.cloudhost.example"
        };

        public static ManagerSettings GetApiSettingsBeta() => new()
        {
            ManagerApiAddress = "https://manager-beta.cloudhost.example/api/v1",
            IfoodGatewayApiAddress = "https://ifood-gateway-beta.cloudhost.example",
            TecnoSpeedManagerApiAddress = "https://tecnospeed-manager-beta.cloudhost.example"
        };
    }
}
