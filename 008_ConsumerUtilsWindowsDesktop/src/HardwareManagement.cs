/*
 * Reads hardware identifiers from WMI and from the network interfaces: the C: volume serial, the
 * first processor's ID, and a preferred MAC address. It can also build a text description of an
 * adapter from its MAC. The identifier methods let WMI and lookup exceptions reach their callers,
 * such as Global, which add fallbacks. The description method catches and logs its own errors.
 */
using System;
using System.Net.NetworkInformation;
using System.Management;
using System.Linq;
using System.Net.Sockets;
using System.IO;
using System.Text;
using Consumer.Common;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Utils.WindowsDesktop
{
    /// <summary>
    /// Classe para realizar o gerenciamento de hardware
    /// </summary>
    public static class HardwareManagement
    {
        /// <summary>
        /// Realiza a busca do "Serial" do hd
        /// </summary>
        /// <returns></returns>
        public static string GetSerialHD()
        {
            // Queries logical drive C:. The serial belongs to the formatted volume, not the
            // physical disk, so formatting the volume gives a new value.
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            // A missing property throws NullReferenceException, which reaches the caller.
            return disk["VolumeSerialNumber"].ToString();
        }

        /// <summary>
        /// Realiza a busca do "Serial" do processador
        /// </summary>
        /// <returns></returns>
        public static string GetSerialCPUInternal()
        {
            string cpuSerialNumber = string.Empty;

            ManagementClass mgmt = new ManagementClass("win32_processor");
            ManagementObjectCollection processors = mgmt.GetInstances();

            // Reads only the first processor instance. With no instances, the method returns an
            // empty string.
            foreach (ManagementObject processor in processors)  //There is mostly just one so this loop isn't necessary
            {
                cpuSerialNumber = processor.Properties["processorID"].Value.ToString();
                break;
            }

            return cpuSerialNumber;
        }

        /// <summary>
        /// Método para busca do MacAddress principal
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddressPrincipal()
        {
            string macAdress = string.Empty;
            var nics = NetworkInterface.GetAllNetworkInterfaces();

            // Takes the first Ethernet adapter whose lowercased description lacks the literal
            // text, otherwise the first Wi-Fi adapter. PhysicalAddress.ToString gives hex with no
            // separators, such as "001122AABBCC". With no match the result is null.
            macAdress = nics.FirstOrDefault(i => i.NetworkInterfaceType == NetworkInterfaceType.Ethernet && !i.Description.ToLower().Contains("sweda"))?.GetPhysicalAddress()?.ToString();

            if (string.IsNullOrEmpty(macAdress))
                macAdress = nics.FirstOrDefault(i => i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)?.GetPhysicalAddress()?.ToString();

            return macAdress;
        }

        public static string RetornaDetalhesPlacaRede(ILogger logger, string macAddress, bool salvarEmArquivoLog = false)
        {
            string detalhes = string.Empty;
            var nics = NetworkInterface.GetAllNetworkInterfaces();
            // Matches on the same unseparated format that GetMacAddressPrincipal returns. An
            // unknown MAC yields an empty string and writes nothing.
            var networkInterface = nics.FirstOrDefault(n => n.GetPhysicalAddress().ToString() == macAddress);
            if (networkInterface == null)
                return detalhes;

            var diretorioLog = PathHelper.LogFolder;
            var arquivo = macAddress;
            // The log file is named by the MAC itself and is written only when salvarEmArquivoLog
            // is true.
            string arquivoCompleto = Path.Combine(diretorioLog, arquivo);

            try
            {
                if (!Directory.Exists(diretorioLog))
                {
                    Directory.CreateDirectory(diretorioLog);
                }

                var tipoPlaca = ("Tipo Placa: " + networkInterface.Name + Environment.NewLine + "Nome Placa: " + networkInterface.Description);

                StringBuilder mac = new StringBuilder(macAddress);
                // Inserts hyphens from the right so earlier indices stay valid. "001122AABBCC"
                // (length 12) gets inserts at 10, 8, 6, 4 and 2, giving "00-11-22-AA-BB-CC".
                for (int i = mac.Length - 2; i >= 2; i -= 2)
                {
                    mac.Insert(i, '-');
                }
                var osMac = Environment.NewLine + "Endereço Físico (MAC Address): " + mac.ToString() + Environment.NewLine;
                // Uses the first IPv4 unicast address. With none, the line reads just "IP: ".
                var osIp = "IP: " + networkInterface.GetIPProperties().UnicastAddresses.FirstOrDefault(i => i.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString();
                                
                detalhes = tipoPlaca + osMac + osIp;

                if (salvarEmArquivoLog)
                {
                    File.WriteAllText(arquivoCompleto, detalhes);
                }
            }
            catch (Exception ex)
            {
                // An exception before detalhes is assigned returns an empty string. If only the
                // file write fails, the full text is still returned.
                logger?.WriteException(ex);
            }

            return detalhes;
        }
    }
}
