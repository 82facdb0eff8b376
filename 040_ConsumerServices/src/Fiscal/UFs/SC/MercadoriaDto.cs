/*
 * Describes one product as plain properties: two integer codes, a name, a unit price and text
 * codes. CodigoConfigIcms is nullable, so a product may have no such configuration.
 */
namespace Consumer.Services.Fiscal.UFs.SC
{
    public class MercadoriaDto
    {
        public int CodigoProduto { get; set; }
        public int CodigoPDVProduto { get; set; }
        public string NomeProduto { get; set; }
        public decimal ValorUnitario { get; set; }
        public string CodigoBarra { get; set; }
        public string Cest { get; set; }
        public string Ncm { get; set; }
        public string Unidade { get; set; }
        public string IndicadorProducao { get; set; }
        public short? CodigoConfigIcms { get; set; }
    }
}
