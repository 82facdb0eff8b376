/*
 * Holds the stock options: allow negative stock for inputs or products, and low-stock alerts.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class EstoqueConfig
    {
        public bool PermiteEstoqueNegativoInsumos { get; set; }
        /// <summary>
        /// Separate from the property of the same name in ProdutoConfig.
        /// </summary>
        public bool PermiteEstoqueNegativoProdutos { get; set; }
        public bool NotificaEstoqueMinimo { get; set; }
    }
}
