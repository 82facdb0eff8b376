using System;
using System.Configuration;
using System.IO;
using CALVONO.Common;

namespace Consumer.Services.PaymentHub
{
    /// <summary>
    /// Configurações estáticas para comunicação com o PaymentHub API
    /// </summary>
    public static class PaymentHubApiConfig
    {
        /// <summary>
        /// Token da aplicação PaymentHub
        /// </summary>
        public static string AppToken =>
            "YOUR_PAYMENTHUB_APP_TOKEN";

        /// <summary>
        /// URL da API PaymentHub (inclui /api/v2)
        /// </summary>
        public static string GetApiUrl()
        {
            // In sandbox the URL may be overridden by a file in local app data; any read error
            // falls back to the sandbox URL.
            if (Sandbox.IsSandbox)
            {
                try
                {
                    // The file content is returned as is, so it must hold only the URL including
                    // /api/v2.
                    return File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"CALVONO Tecnologia\CreateInstall",
                        "PaymentHubApi.config"));
                }
                catch (Exception)
                {
                    return "https://paymenthub-sandbox.example/api/v2";
                }
            }
            else
            {
                // The PaymentHubApi setting (ex: http://127.0.0.1:8090/api/v2) replaces the URL.
                return ConfigurationManager.AppSettings["PaymentHubApi"] ?? "https://paymenthub.example/api/v2";
            }
        }
    }
}
