/*
 * Holds one document line: item number, product code as text, name, unit, quantity, unit and total
 * values, and tax situation. Desconto, Acrescimo and AliquotaIcms are nullable and can be absent.
 */
namespace Consumer.Services.Fiscal.UFs.SC
{
    public class NFCeEmitidaItemDto
    {
        public int Codigo { get; set; }
        public short NumeroItem { get; set; }
        public string CodigoProduto { get; set; }
        public string NomeProduto { get; set; }
        public string Unidade { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal? Desconto { get; set; }
        public decimal? Acrescimo { get; set; }
        public decimal ValorTotal { get; set; }
        public string SituacaoTributaria { get; set; }
        public decimal? AliquotaIcms { get; set; }
    }
}
