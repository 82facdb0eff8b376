/*
 * Issue purposes coded one to four in a byte; zero is unnamed.
 */
namespace MelvoLix.NFe
{
    public enum FinalidadesEmissao : byte
    {
        NFeNormal = 1,

        NFeComplementar = 2,

        NFeAjuste = 3,

        DevolucaoMercadoria = 4
    }
}
