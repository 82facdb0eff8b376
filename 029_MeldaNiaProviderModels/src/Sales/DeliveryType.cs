/*
 * Lists how an order reaches the customer; each value has a Portuguese Description attribute.
 */
using System.ComponentModel;

namespace MeldaNia.Provider.Models.Sales
{
    public enum DeliveryType
    {
        /// <summary>
        /// None is the zero default, with empty text.
        /// </summary>
        [Description("")]
        None = 0,
        [Description("Entregar no endereço")]
        DeliverToAddress = 1,
        [Description("Retirar no estabelecimento")]
        PickupAtTheEstablishment = 2,
        [Description("Consumir no estabelecimento")]
        ConsumeAtTheEstablishment = 3
    }
}
