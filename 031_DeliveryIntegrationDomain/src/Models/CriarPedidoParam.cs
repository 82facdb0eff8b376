namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Input for creating an order from a marketplace event.
    /// </summary>
    public class CriarPedidoParam
    {
        public short ProviderID { get; set; }
        /// <summary>
        /// Meaning depends on ProviderID, as the trailing note says.
        /// </summary>
        public string EventID { get; set; } // eventId na base do Ifood, IdExterno nos demais
    }
}
