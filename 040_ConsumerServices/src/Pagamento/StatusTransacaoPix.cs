using System.ComponentModel;

namespace Consumer.Services.Pagamento
{
    /// <summary>
    /// Pix transaction states. Description holds the English status text tied to each value.
    /// </summary>
    public enum StatusTransacaoPix
    {
        /// <summary>
        /// Transação confirmada pela instituição do pagador.
        /// </summary>
        [Description("Confirmed")]
        Confirmado = 0,

        [Description("Canceled")]
        Cancelado = 1,

        [Description("Pending")]
        Pendente = 2,

        /// <summary>
        /// Transação estornada pela instituição do pagador.
        /// </summary>
        [Description("Refunded")]
        Estornado = 3,

        /// <summary>
        /// Description text differs from the member name, so match on Description, not the name.
        /// </summary>
        [Description("ManualReconciliation")]
        Reconciliado = 4
    }
}
