using System;
namespace Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd
{
    /// <summary>
    /// Item de pedido para validação e correção das promoções
    /// </summary>
    [Serializable]
    public class ItemPedidoValidacaoPromocao
    {
        /// <summary>
        /// Fields used to check promotions; an item with DataExclusao set counts as excluded.
        /// </summary>
        public int Codigo { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public decimal Quantidade { get; set; }
        public DateTime? DataExclusao { get; set; }
        public bool PorKilo { get; set; }
        public int? CodigoPromocao { get; set; }
        public string TipoPromocao { get; set; }
    }
}
