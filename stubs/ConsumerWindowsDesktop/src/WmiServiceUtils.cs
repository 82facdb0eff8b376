// Stand-in for the Windows desktop helper that reads a Windows service through WMI.
// This machine has no Windows services, so no service is ever found.
namespace Consumer.WindowsDesktop.Services
{
    public class WindowsServiceInfo
    {
        public string Path { get; set; }
    }

    public static class WmiServiceUtils
    {
        public static WindowsServiceInfo GetWindowsService(string serviceName)
        {
            return null;
        }
    }
}
