/*
 * Lists an order's states: not placed, placed by WhatsApp or by site/app, then confirmed,
 * prepared, dispatched and delivered, plus canceled and expired, each with a Portuguese
 * Description.
 */
using System.ComponentModel;

namespace MeldaNia.Provider.Models.Sales
{
    public enum OrderStatus
    {
        /// <summary>
        /// None is the zero default.
        /// </summary>
        [Description("")]
        None = 0,

        [Description("Não efetuado")]
        NotPlaced = 1,

        [Description("Efetuado WhatsApp")]
        PlacedByWhatsApp = 2,

        [Description("Efetuado Site/App")]
        PlacedBySiteApp = 3,

        [Description("Confirmado")]
        Confirmed = 4,

        [Description("Produzido")]
        Prepared = 5,

        [Description("Despachado")]
        Dispatched = 6,

        [Description("Entregue")]
        Delivered = 7,

        [Description("Cancelado")]
        Canceled = 8,

        [Description("Expirado")]
        Expired = 9
    }
}
