/*
 * Plain carrier that pairs an app identifier with a status and a courier id.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels
{
    public class PedidoAppEntregadorModel
    {
        public string IdentificadorApp { get; set; }
        public string Status { get; set; }
        public string EntregadorId { get; set; }
    }
}
