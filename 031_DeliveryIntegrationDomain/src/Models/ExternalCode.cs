/*
 * Plain record of a legacy code text, optional detail and key ids, a kind and an API flag.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class ExternalCode
    {
        public string ExternalCodeLegado { get; set; }
        public int? CodigoProdutoDetalhe { get; set; }
        public int? CodigoPK { get; set; }
        public ExternalCodeTipoEnum Tipo { get; set; }
        public bool IsApi { get; set; }
    }
}
