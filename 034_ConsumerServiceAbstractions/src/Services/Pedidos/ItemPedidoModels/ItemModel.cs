/*
 * Full item record in the order structures. It holds codes, name, type, origin and quantity, the
 * cost price, and optional unit, item, complement, child and total values. It also holds
 * promotion, wizard option and collaborator codes. Observacao starts as a fresh observation, so
 * its text and list can be read without a null check.
 */
using CALVONO.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class ItemModel : IItemValor, IItemSalvo
    {
        public int Codigo { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public int CodigoProduto { get; set; }
        /// <summary>
        /// Validation caps the name at 255 characters, as in the other item models.
        /// </summary>
        [StringLength(255)]
        public string NomeProduto { get; set; }
        public PedidoItemTipos TipoItem { get; set; }
        public PedidoOrigens? OrigemEnum { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal? ValorUnitario { get; set; }
        public decimal? ValorItem { get; set; }
        public decimal? ValorComplemento { get; set; }
        public decimal? ValorFilho { get; set; }
        public decimal? ValorTotal { get; set; }
        public int? CodigoPromocao { get; set; }
        public int? CodigoOpcaoWizardSelecionada { get; set; }
        public int? CodigoColaborador { get; set; }
        public ItemObservacaoModel Observacao { get; set; } = new ItemObservacaoModel();
        /// <summary>
        /// A ficha de impressão já foi impressa para esse item?
        /// </summary>
        public bool? ImpressaoRealizada { get; set; }
        /// <summary>
        /// Has no initializer, so it is null unless filled.
        /// </summary>
        public List<ItemExibicaoInt32> ItensFichaRemocao { get; set; }
        public int? CodigoPedidoOrigem { get; set; }
        /// <summary>
        /// Código no Database do Bar
        /// </summary>
        public int? CodigoItemOrigem { get; set; }
    }
}
