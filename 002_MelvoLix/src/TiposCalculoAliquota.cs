/*
 * Rate calculation kind in a byte: zero for percentage and one for a fixed value.
 */
namespace MelvoLix
{
    public enum TiposCalculoAliquota : byte
    {
        Percentual = 0,

        Valor = 1,
    }
}
