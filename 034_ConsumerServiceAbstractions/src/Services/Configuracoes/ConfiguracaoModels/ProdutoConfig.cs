/*
 * Holds the product options: import, custom search, weight barcodes with their digit and length
 * settings, EAN-13 use, category and product ordering, negative stock, cost update from the recipe
 * sheet and pizza pricing. Every member is a plain auto-property with no checks.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class ProdutoConfig
    {
        public bool ImportarProduto { get; set; }
        public bool AtivaBuscaPersonalizadaProduto { get; set; }
        public bool AtivarCodigoBarrasKg { get; set; }
        /// <summary>
        /// Int settings for reading weight barcodes; zero when not set.
        /// </summary>
        public int CodigoBarrasKgDigito { get; set; }
        public int CodigoBarrasKgQtdCaracProd { get; set; }
        public bool UtilizarCodigoBarrasEAN13 { get; set; }
        /// <summary>
        /// Sort settings held as plain strings.
        /// </summary>
        public string OrdenacaoCategorias { get; set; }
        public string OrdenacaoProdutos { get; set; }
        public bool PermiteEstoqueNegativoProdutos { get; set; }
        public bool AtualizarPrecoCustoProdutoBaseadoFichaTecnica { get; set; }
        /// <summary>
        /// Separate from CobraPizzaMaiorValor in PedidoConfig.
        /// </summary>
        public bool CobrarPizzaValorMaior { get; set; }
    }
}
