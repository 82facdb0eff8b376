/*
 * Models printed order lines as a tree whose lists both start empty. ImpressaoPedidoItemFilho
 * holds one line's data and a Complementos list of its own type. ImpressaoPedidoItem adds a Filhos
 * list of full items, so children can nest further, while a complement typed as the base class
 * exposes no Filhos.
 */
using CALVONO.Common;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom
{
    public class ImpressaoPedidoItemFilho
    {
        public int CodigoProdutoDetalhe { get; set; }
        public string Nome { get; set; }
        public PedidoItemTipos TipoItem { get; set; }
        public bool ProdutoPorKgOuLt { get; set; }
        public string Observacao { get; set; }
        public decimal Quantidade { get; set; }
        /// <summary>
        /// Unit, item, complement, child and total values are separate nullable amounts; nothing
        /// here sums them.
        /// </summary>
        public decimal? ValorUnitario { get; set; }
        public decimal? ValorItem { get; set; }
        public decimal? ValorComplemento { get; set; }
        public decimal? ValorFilho { get; set; }
        public decimal? ValorTotal { get; set; }
        public int? CodigoPagamento { get; set; }
        public List<ImpressaoPedidoItemFilho> Complementos { get; set; } = new List<ImpressaoPedidoItemFilho>();
    }
    
    public class ImpressaoPedidoItem : ImpressaoPedidoItemFilho
    {
        public List<ImpressaoPedidoItem> Filhos { get; set; } = new List<ImpressaoPedidoItem>();
    }
}
