/*
 * Pairs an ExternalOrderId with a UrlRastreio string, and neither is validated.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class RetornoSolicitacaoDeliveryModel
    {
        public string ExternalOrderId { get; set; }
        public string UrlRastreio { get; set; }
    }
}
