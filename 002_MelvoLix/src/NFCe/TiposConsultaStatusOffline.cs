/*
 * Kinds of offline status query, numbered explicitly from zero to two.
 */
namespace MelvoLix.NFCe
{
    public enum TiposConsultaStatusOffline
    {
        Normal = 0,

        Descartada = 1,

        Sat = 2
    }
}
