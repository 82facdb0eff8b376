/*
 * Gathers the change flags from comparing an edited order item, together with the list of edited
 * items.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class ComparacaoResult
    {
        /// <summary>
        /// True when any of the five Alterou flags is set; ItemPersonalizadoOuFracionado and
        /// CodigoNovoItemPosEdicao do not affect it.
        /// </summary>
        public bool HouveAlteracao => this.AlterouQuantidade || this.AlterouComplementos || this.AlterouObservacao || this.AlterouItemFracionado || this.AlterouCodigoProdutoDetalhe;
        public bool AlterouQuantidade { get; set; }
        public bool AlterouComplementos { get; set; }
        public bool AlterouObservacao { get; set; }
        public bool AlterouItemFracionado { get; set; }
        public bool AlterouCodigoProdutoDetalhe { get; set; }
        public bool ItemPersonalizadoOuFracionado { get; set; }
        public int CodigoNovoItemPosEdicao { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add entries without a null check.
        /// </summary>
        public List<ItemPedidoEditado> ItensEditados { get; set; } = new List<ItemPedidoEditado>();
    }
}
