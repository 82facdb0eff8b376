/*
 * Transfer shape of a stored order item. It adds to ItemBase a key, an active flag, order and
 * product codes, cost, other and discount values, and a required details text of at most 255
 * characters. It also holds print and table-merge flags, creation, removal, production and
 * delivery timestamps, payment, parent and type codes, timing minutes, the producing and
 * delivering collaborators, and two record version numbers.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class PedidoItemDto : ItemBase
    {
        [Key]
        public int Codigo { get; set; }
        public bool Ativo { get; set; }
        public int? CodigoPedido { get; set; }
        public int? CodigoProduto { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal? ValorOutro { get; set; }
        public decimal? ValorDesconto { get; set; }
        [Required]
        [StringLength(255)]
        public string Detalhes { get; set; }
        public bool ImpressaoSolicitada { get; set; }
        public bool JuncaoMesaSolicitada { get; set; }
        public bool FichaConsumoImpressa { get; set; }
        public int? CodigoColaborador { get; set; }
        public DateTime? CadastradoEm { get; set; }
        public DateTime? ExcluidoEm { get; set; }
        public DateTime? ProduzidoEm { get; set; }
        public DateTime? EntregueEm { get; set; }
        public int? CodigoPagamento { get; set; }
        /// <summary>
        /// Separate from the inherited CodigoProdutoDetalhe; this one is nullable and cased
        /// differently.
        /// </summary>
        public int? CodigoProdutodetalhe { get; set; }
        public int? CodigoPai { get; set; }
        public int? CodigoItemPedidoTipo { get; set; }
        public int? TempoEntregaMinutos { get; set; }
        public int? TempoProducaoMinutos { get; set; }
        public int? CodigoColaboradorProduzido { get; set; }
        public int? CodigoColaboradorEntregue { get; set; }
        public short VersaoRegistro { get; set; }
        public short VersaoSincronizada { get; set; }
    }
}
