/*
 * Extension methods on MachineInfo: one joins its disk serial, CPU serial and MAC address into one
 * string, the other rejects an instance where any of the three is null or empty.
 */
using CALVONO.Common;
using System.IO;

namespace Consumer.Utils.WindowsDesktop.Extensions
{
    public static class MachineInfoExtensions
    {
        public static string CriarSerialHDeCPUeMAC(this MachineInfo self)
        {
            // No separator is added, so "AB" + "12" + "X9" gives "AB12X9".
            return self.SerialHD + self.SerialCPU + self.MacAddress;
        }

        /// <summary>
        /// The checks run in the order disk, CPU, MAC, so only the first empty value is reported.
        /// </summary>
        public static void ThrowWhenFalse(this MachineInfo self)
        {
            if (string.IsNullOrEmpty(self.SerialHD))
                throw new InvalidDataException("SerialHD inválido.");

            if (string.IsNullOrEmpty(self.SerialCPU))
                throw new InvalidDataException("SerialCPU inválido.");

            if (string.IsNullOrEmpty(self.MacAddress))
                throw new InvalidDataException("MacAddress inválido.");
        }
    }
}
