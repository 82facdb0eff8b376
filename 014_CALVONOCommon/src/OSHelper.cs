/*
 * Reads the Windows product name and maps it to an OSVersion value. FriendlyName asks WMI through
 * RetornaInfoSOv2 and falls back to the registry's ProductName if that throws. It then appends the
 * registry's CSDVersion text and drops a leading "Microsoft". GetVersion takes the second word of
 * that name as the version. A registry read of a missing key, or one that fails, yields an empty
 * string instead of throwing.
 */
using System;
using System.Management;
using Microsoft.Win32;

namespace CALVONO.Common {
    public class OSHelper {
        private static string HKLM_GetString(string path, string key) {
            try {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
                if (rk == null) {
                    return "";
                }
                return (string)rk.GetValue(key);
            } catch {
                return "";
            }
        }

        public static string FriendlyName() {
            string ProductName = "";
            string ProductNameServer = string.Empty;
            try {
                // When WMI returns no objects, RetornaInfoSOv2 gives null and reading Item1
                // throws. That exception also sends control to the registry fallback.
                ProductNameServer = RetornaInfoSOv2().Item1;
            } catch {
                ProductNameServer = HKLM_GetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName");
            }
            string CSDVersion = HKLM_GetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CSDVersion");

            if (ProductNameServer != "") {
                ProductName = ProductNameServer.Trim() + (CSDVersion != "" ? " " + CSDVersion : "");
                if (ProductName.StartsWith("Microsoft")) {
                    // Substring(9) removes the nine letters of "Microsoft", so "Microsoft Windows
                    // 10 Pro" becomes "Windows 10 Pro".
                    ProductName = ProductName.Substring(9).Trim();
                }
            }
            return ProductName;
        }

        public static OSVersion GetVersion() {
            OSVersion os = OSVersion.None;
            string name = FriendlyName();
            var array = name.Split(new string[] { " " }, StringSplitOptions.None);
            // From "Windows 10 Pro" this is "10". Both "8" and "8.1" map to Windows8, and any
            // other word leaves None.
            var version = array[1];

            switch (version) {
                case "7":
                    os = OSVersion.Windows7;
                    break;
                case "8":
                case "8.1":
                    os = OSVersion.Windows8;
                    break;
                case "10":
                    os = OSVersion.Windows10;
                    break;
                default:
                    break;
            }
            return os;
        }

        public static Tuple<string, string, string, string> RetornaInfoSOv2() {
            Tuple<string, string, string, string> Informacoes = null;
            var mos = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
            // Each returned object overwrites the tuple, so the last one wins. The items are the
            // caption, the version, and the service pack major and minor numbers.
            foreach (var @object in mos.Get()) {
                Informacoes = new Tuple<string, string, string, string>(
                    @object.Properties["Caption"].Value.ToString().Trim(),
                    @object.Properties["Version"].Value.ToString(),
                    @object.Properties["ServicePackMajorVersion"].Value.ToString(),
                    @object.Properties["ServicePackMinorVersion"].Value.ToString()
                );
            }
            return Informacoes;
        }
    }
}
