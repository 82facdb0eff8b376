/*
 * Types for a product ranking. ProdutoVenda holds one product's prices, quantity sold, profits and
 * margin. RankingProdutosPainel holds overall totals, an average margin and a top list that starts
 * empty. All figures are stored as given; nothing here ties LucroBruto or MargemLucro to the
 * prices.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    public class ProdutoVenda
    {
        public int Codigo { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public int CodigoCategoria { get; set; }
        public string Nome { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }
        public int QuantidadeVendida { get; set; }
        public decimal LucroBruto { get; set; }
        public decimal LucroLiquido { get; set; }
        public decimal MargemLucro { get; set; }
    }

    public class RankingProdutosPainel
    {
        public decimal ValorTotalVendido { get; set; }
        public decimal LucroTotal { get; set; }
        public decimal MargemMedia { get; set; }
        public List<ProdutoVenda> TopProdutos { get; set; } = new List<ProdutoVenda>();
    }
}
