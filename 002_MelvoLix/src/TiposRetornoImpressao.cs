/*
 * Print return kinds; Base64 is an alias equal to the binary PDF value, zero.
 */
namespace MelvoLix
{
    public enum TiposRetornoImpressao : byte
    {
        ConteudoBinarioPdf = 0,

        UrlDownloadPdf = 1,
        Base64 = ConteudoBinarioPdf
    }
}
