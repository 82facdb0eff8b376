/*
 * Consumer operation indicator in a byte: zero is normal and one is final consumer.
 */
namespace MelvoLix.NFe
{
    public enum IndicaresOperacaoConsumidor : byte
    {
        Normal = 0,

        ConsumidorFinal = 1,
    }
}
