/*
 * RPS kinds stored in a byte and coded one to three; zero is unnamed.
 */
namespace MelvoLix.NFSe
{
    public enum TiposRps : byte
    {
        Rps = 1,

        NotaFiscalConjugada_Mista = 2,

        Cupom = 3
    }
}
