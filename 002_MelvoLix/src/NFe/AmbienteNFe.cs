/*
 * Environment settings for NFe that add a mode URL to the shared base settings.
 */
namespace MelvoLix.NFe
{
    public class AmbienteNFe: AmbienteBase
    {
        public string UrlModo { get; set; }
    }
}
