/*
 * Adds to the base environment settings the URL that DescartarAsync posts to.
 */
namespace MelvoLix.NFSe
{
    public class AmbienteNFSe : AmbienteBase
    {
        public string UrlDescartar { get; set; }
    }
}
