
/*
 * One combo option linking a parent product detail to a child one. It holds per-option and
 * per-group quantity and value, plus Guids for the option and for the linked product.
 */
namespace MeldaNia.Dto
{
    public class MdComboOpcaoDto
    {
        public int CodigoGrupo { get; set; }
        public string NomeGrupo { get; set; }
        public int CodigoProdutoDetalhePai { get; set; }
        public int CodigoProdutoDetalheFilho { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
        public decimal QuantidadeGrupo { get; set; }
        public decimal ValorGrupo { get; set; }
        public string CodigoGuidComboOpcao { get; set; }

        public string CodigoGuidProdutoVinculado { get; set; }
    }
}
