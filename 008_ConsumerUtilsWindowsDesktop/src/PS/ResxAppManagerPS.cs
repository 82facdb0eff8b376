/*
 * Maps each script purpose to the manifest resource name of a .ps1 file, grouped by product area,
 * and reads a named resource into a string. The names are plain constants, and GetResourceContent
 * does the only I/O.
 */
using System.IO;
using System.Reflection;
using System.Text;

namespace Consumer.Utils.WindowsDesktop.PS
{
    public class ResxAppManagerPS
    {
        // --> Comanda
        public static string ResxPSComandaCompartilhaPastaFotos
        {
            // Names take the dotted namespace-folder-file form that embedded resources get from
            // their project path.
            get { return "WindowsApp.Produtos.Scripts.CompartilhaPastaFotos.ps1"; }
        }

        public static string ResxPSComandaCopiaFotosServidor
        {
            get { return "WindowsApp.Produtos.Scripts.CopiaFotosServidor.ps1"; }
        }

        public static string ResxPSCriaUsuarioWindows
        {
            get { return "WindowsApp.Produtos.Scripts.CriaUsuarioWindows.ps1"; }
        }

        //  --> Totem
        public static string ResxPSTotemCompartilhaPastas
        {
            get { return "WindowsApp.Totem.Scripts.CompartilhaPastas.ps1"; }
        }

        public static string ResxPSTotemCopiaPastas
        {
            get { return "WindowsApp.Totem.Scripts.CopiaPastas.ps1"; }
        }

        public static string ResxPSTotemCopiaPastasServidor
        {
            get { return "WindowsApp.Totem.Scripts.CopiaPastasServidor.ps1"; }
        }

        public static string ResxPSTotemCriarAtalho
        {
            get { return "WindowsApp.Totem.Scripts.CriarAtalhoTotem.ps1"; }
        }

        // --> Fiscal
        public static string ResxPSFiscalCompartilhaPastaXmls
        {
            get { return "WindowsApp.Fiscal.Scripts.CompartilhaPastaXmlsFiscal.ps1"; }
        }

        public static string GetResourceContent(string resxName)
        {
            string result = null;

            // The resource is looked up in the entry assembly, not this library, so a name must
            // match a resource embedded in the running executable. An unknown name makes
            // GetManifestResourceStream return null, and the StreamReader constructor then throws.
            // The text is decoded with Encoding.Default unless a byte order mark says otherwise.
            using (StreamReader sr = new StreamReader(Assembly.GetEntryAssembly().GetManifestResourceStream(resxName), Encoding.Default))
            {
                result = sr.ReadToEnd();
            }

            return result;
        }
    }
}
