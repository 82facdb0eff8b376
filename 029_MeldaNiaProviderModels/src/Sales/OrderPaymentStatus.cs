/*
 * Lists the payment states of an order, each with a Portuguese Description attribute; Pending is
 * the zero default.
 */
using System.ComponentModel;

namespace MeldaNia.Provider.Models.Sales
{
    public enum OrderPaymentStatus
    {
        /// <summary>
        /// Explicit values fix each member's number regardless of declaration order.
        /// </summary>
        [Description("Pendente")]
        Pending = 0,

        [Description("Confirmado")]
        Confirmed = 1,

        [Description("Cancelado")]
        Canceled = 2,

        [Description("Estornado")]
        Refunded = 3,

        [Description("Reconciliação Manual")]
        ManualReconciliation = 4,

        [Description("Falhou")]
        Failed = 5,

        [Description("Expirado")]
        Expired = 6
    }
}
