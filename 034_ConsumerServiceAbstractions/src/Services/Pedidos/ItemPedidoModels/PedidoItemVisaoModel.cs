/*
 * Display model of an order item. It adds to ItemBase the stored item's key, active flag, codes,
 * cost, discounts, print and merge flags, timestamps and timing. It also carries display data: a
 * custom code, a per-kg-or-litre flag, the collaborator's name, an observation text, complement
 * and child values, and a nullable printed flag.
 */
using CALVONO.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class PedidoItemVisaoModel : ItemBase, IItemSalvo, IItemValor
    {
        [Key]
        public int Codigo { get; set; }
        public bool Ativo { get; set; }
        public int? CodigoPedido { get; set; }
        public int? CodigoProduto { get; set; }

        //Para exibição de código personalizado nos itens
        public string CodigoPersonalizado { get; set; }
        //Indica se o produto que esta sendo usado é produto por kg ou lt
        public bool ProdutoPorKgOuLt { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal? ValorOutro { get; set; }
        public decimal? ValorDesconto { get; set; }
        /// <summary>
        /// Required and capped at 255 characters, so DataAnnotations validation rejects a missing
        /// or longer value.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Detalhes { get; set; }
        public bool ImpressaoSolicitada { get; set; }
        public bool JuncaoMesaSolicitada { get; set; }
        public bool FichaConsumoImpressa { get; set; }
        public int? CodigoColaborador { get; set; }
        /// <summary>
        /// PedidoItemDto has no such field; this model carries the name next to CodigoColaborador.
        /// </summary>
        public string NomeColaborador { get; set; }
        public DateTime? CadastradoEm { get; set; }
        public DateTime? ExcluidoEm { get; set; }
        public DateTime? ProduzidoEm { get; set; }
        public DateTime? EntregueEm { get; set; }
        public int? CodigoPagamento { get; set; }
        public int? CodigoPai { get; set; }
        public int? CodigoItemPedidoTipo { get; set; }
        public string Observacao { get; set; }
        public int? TempoEntregaMinutos { get; set; }
        public int? TempoProducaoMinutos { get; set; }
        public int? CodigoColaboradorProduzido { get; set; }
        public int? CodigoColaboradorEntregue { get; set; }
        public decimal? ValorComplemento { get; set; }
        public decimal? ValorFilho { get; set; }
        public bool? ImpressaoRealizada { get; set; }
    }
}
