/*
 * Exposes two read-only static properties that both return the same fixed 14-digit string.
 */
namespace Consumer.Services.Fiscal
{
    public static class CnpjFabricanteSat
    {
        public static string ControlID
        {
            get { return "16716114000172"; }
        }

        public static string Tanca
        {
            get { return "16716114000172"; }
        }
    }
}
