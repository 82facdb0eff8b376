/*
 * Fulfilment kinds are stored as short and numbered 1 to 3, each with a Portuguese Description
 * label; zero matches no member.
 */
using System.ComponentModel;

namespace DeliveryIntegration.Domain.EnumsConsumer
{
    public enum EntregaTipos : short
    {
        [Description("Entregar no endereço")]
        DeliveryEntregarNoEndereco = 1,
        [Description("Retirar no local")]
        RetirarNoLocal = 2,
        [Description("Consumir no local")]
        ConsumirNoLocal = 3
    }
}
