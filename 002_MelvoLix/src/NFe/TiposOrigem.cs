/*
 * Note origin filters coded one to four, with Todas as four.
 */
namespace MelvoLix.NFe
{
    public enum TiposOrigem : byte
    {
        EmitidasTerceiros = 1,

        RecebidasTerceiros = 2,

        OperacaoInterna = 3,

        Todas = 4
    }
}
