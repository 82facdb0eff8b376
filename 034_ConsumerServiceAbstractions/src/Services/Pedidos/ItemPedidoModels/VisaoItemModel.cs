/*
 * Display shape of an item: ItemBase fields plus a code, an observation, a printed marker string
 * and nested complements that start empty.
 */
using CALVONO.Common;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [System.Serializable]
    public class VisaoItemModel : ItemBase
    {
        public int Codigo { get; set; }
        public string Observacao { get; set; }
        public string ImpressoOrNull { get; set; }
        public List<VisaoItemModel> Complementos { get; set; } = new List<VisaoItemModel>();
    }
}
