/*
 * Finds an order by order code or integration code; both are optional.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels
{
    public class ProvedorParam
    {
        public int? CodigoPedido { get; set; }
        public int? CodigoOrderIntegration { get; set; }
    }
}
