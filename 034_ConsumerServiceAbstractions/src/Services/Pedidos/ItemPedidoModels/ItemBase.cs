/*
 * Shared shape of an order item: product detail code, type, optional origin, a name of at most 255
 * characters, quantity, and optional unit, item and total values. ItemValorBase adds cost price,
 * complement and child values and a selected wizard option code.
 */
using CALVONO.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public abstract class ItemBase
    {
        public int CodigoProdutoDetalhe { get; set; }
        public PedidoItemTipos TipoItem { get; set; }
        public PedidoOrigens? OrigemEnum { get; set; }
        [StringLength(255)]
        public string NomeProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal? ValorUnitario { get; set; }
        public decimal? ValorItem { get; set; }
        public decimal? ValorTotal { get; set; }
    }

    [Serializable]
    public abstract class ItemValorBase : ItemBase, IItemValor
    {
        public int? CodigoOpcaoWizardSelecionada { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal? ValorComplemento { get; set; }
        public decimal? ValorFilho { get; set; }
    }
}
