/*
 * Print request for order items: an optional kitchen code, the codes of printed items, and whether
 * to mark them produced and delivered.
 */
using Consumer.ServiceAbstractions.Services.All;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class ItemPedidoImpressaoParam : OrigemBaseParam
    {
        public int? CodigoCozinha { get; set; }
        public List<int> ItensImpressos { get; set; }
        public bool MarcarComoProduzidoEntregue { get; set; }
    }
}
