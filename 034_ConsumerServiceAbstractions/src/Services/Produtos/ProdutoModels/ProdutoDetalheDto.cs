/*
 * Carries one product detail: sale price, optional cost, barcode, stock settings and one flag for
 * each sales channel.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels
{
    public class ProdutoDetalheDto
    {
        public int Codigo { get; set; }
        public decimal? PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }
        public string CodigoBarra { get; set; }
        public bool EstoqueControlado { get; set; }
        public decimal? EstoqueMinimo { get; set; }
        /// <summary>
        /// EstoqueMinimo and EstoqueAtual are nullable, so a detail without stock values sends
        /// nulls rather than zero.
        /// </summary>
        public decimal? EstoqueAtual { get; set; }
        public bool ComandaMobile { get; set; }
        public bool CardapioDigital { get; set; }
        public bool Meldania { get; set; }
        public bool Desktop { get; set; }
        public bool Pausado { get; set; }
        public int? CodigoProdutoTamanho { get; set; }
    }
}
