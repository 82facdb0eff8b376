/*
 * Delivery details of an integrated order: external id, tracking link, amount, payment method and
 * brand, and the collaborator's code and name. It also carries the inherited provider fields.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels
{
    public class IntegracaoEntregaInfoModel : ProvedorPedidoModel
    {
        public int? OrderIntegrationId { get; set; }
        public string IdExterno { get; set; }
        public string UrlRastreio { get; set; }
        public double? Valor { get; set; }
        public string FormaPagamento { get; set; }
        public string Bandeira { get; set; }
        public int CodigoColaborador { get; set; }
        public string NomeColaborador { get; set; }
    }
}
