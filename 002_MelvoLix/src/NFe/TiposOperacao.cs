/*
 * Operation direction in a byte: zero for entry and one for exit.
 */
namespace MelvoLix.NFe
{
    public enum TiposOperacao : byte
    {
        Entrada = 0,

        Saida = 1
    }
}
