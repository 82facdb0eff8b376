using System;
using System.Text.RegularExpressions;

namespace MelvoLix
{
    /// <summary>
    /// MANAGERSAAS_ADDRESS, when set (for example a local stand-in, http://127.0.0.1:8081), takes
    /// the place of the scheme, host and port of the ManagerSaaS addresses; without it they stay.
    /// </summary>
    internal static class EnderecoManagerSaaS
    {
        public static string Ajustar(string url)
        {
            var local = Environment.GetEnvironmentVariable("MANAGERSAAS_ADDRESS");
            return string.IsNullOrEmpty(local) ? url : Regex.Replace(url, "^https://[^/]+", local.TrimEnd('/'));
        }
    }
}
