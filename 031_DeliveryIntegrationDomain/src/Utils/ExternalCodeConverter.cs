/*
 * Builds the external code text for a legacy item from its kind, key and optional detail id.
 * ToString picks the order format or the catalog format depending on IsApi.
 */
using DeliveryIntegration.Domain.Enumerators;

namespace DeliveryIntegration.Domain.Utils
{
    public class ExternalCodeConverter
    {
        /// <summary>
        /// isApi defaults to true, which selects the catalog formats.
        /// </summary>
        public ExternalCodeConverter(ItemTypeForConsumer tipo, int? codigoPK, int? codigoProdutoDetalhe = null, bool isApi = true)
        {
            Tipo = tipo;
            CodigoPK = codigoPK;
            CodigoProdutoDetalhe = codigoProdutoDetalhe;
            
            IsApi = isApi;
        }

        public string ExternalCodeLegado { get; }
        public int? CodigoProdutoDetalhe { get; }
        public int? CodigoPK { get; }
        public ItemTypeForConsumer Tipo { get; }
        public bool IsApi { get; }
        public override string ToString()
        {

            // Order formats: key 12 gives "P12" or "T12", and detail 34 gives "34"; other kinds
            // give "ExternalCodeDesconhecido".
            if (!IsApi)
            {
                switch (Tipo)
                {
                    //Pedidos
                    case ItemTypeForConsumer.Produto: return $"P{CodigoPK}";
                    case ItemTypeForConsumer.ProdutoDetalhe: return $"{CodigoProdutoDetalhe}";
                    case ItemTypeForConsumer.Tamanho: return $"T{CodigoPK}";
                    default: return "ExternalCodeDesconhecido";
                }
            }

            // Catalog formats repeat the prefix and key, so Produto with key 12 gives "P12-P12"; a
            // null key interpolates as empty, giving "P-P".
            switch (Tipo)
            {
                //Catalogo
                case ItemTypeForConsumer.Categoria: return $"C{CodigoPK}-C{CodigoPK}";
                case ItemTypeForConsumer.Produto: return $"P{CodigoPK}-P{CodigoPK}";
                // Detail 34 with key 12 gives "34-PD12".
                case ItemTypeForConsumer.ProdutoDetalhe: return $"{CodigoProdutoDetalhe}-PD{CodigoPK}";
                case ItemTypeForConsumer.Tamanho: return $"T{CodigoPK}-T{CodigoPK}";
                case ItemTypeForConsumer.TamanhoPergunta: return $"TP{CodigoPK}-TP{CodigoPK}";
                case ItemTypeForConsumer.ComboItemPergunta: return $"CI{CodigoPK}-CI{CodigoPK}";
                // Key 5 with detail 34 gives "34-CO-CI5-PD34".
                case ItemTypeForConsumer.ComboItemOpcao: return $"{CodigoProdutoDetalhe}-CO-CI{CodigoPK}-PD{CodigoProdutoDetalhe}";
                case ItemTypeForConsumer.WizardPergunta: return $"WP{CodigoPK}-WP{CodigoPK}";
                case ItemTypeForConsumer.WizardOpcao: // Produto detalhe pode ser nulo ao cadastrar
                    // Detail 34 with key 7 gives "34-WO7"; without a detail it gives "WO7-WO7".
                    return $"{(CodigoProdutoDetalhe.HasValue ? CodigoProdutoDetalhe.ToString() : $"WO{CodigoPK}")}-WO{CodigoPK}"; 

                default: return "ExternalCodeDesconhecido";
            }
        }
    }
}
