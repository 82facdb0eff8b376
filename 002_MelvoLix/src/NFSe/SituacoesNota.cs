/*
 * Note situation codes: 1 is normal and 2 is cancelled, while zero has no name.
 */
namespace MelvoLix.NFSe
{
    public enum SituacoesNota : byte
    {
        Normal = 1,

        Cancelada = 2
    }
}
