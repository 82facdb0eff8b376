/*
 * Form model for one order item: optional codes for the item, its parent item and the product
 * detail, plus quantity, observation and complement choices, combo items and origin.
 */
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile.Models
{
    public class ItemPedidoViewModels
    {
        public int? CodigoItem { get; set; }

        public int? CodigoItemPai { get; set; }

        public int? CodigoProdutoDetalhe { get; set; }

        public int CodigoEtiqueta { get; set; }

        public string NomeExtendido { get; set; }

        public int? CodigoProdutoTipo { get; set; }

        public decimal? Quantidade { get; set; }

        public List<ItemExibicaoInt32> TodasObservacoes { get; set; }

        /// <summary>
        /// Unlike TodasObservacoes, this holds full OBSERVACOES entities rather than display pairs.
        /// </summary>
        public List<OBSERVACOES> ItemObservacoes { get; set; }

        public int[] SelectedObservacoes { get; set; }

        public string ObservacoesAdicionais { get; set; }

        public List<ProdutoViewModel> TodosComplementos { get; set; }

        public ProdutoViewModel[] SelectedComplementos { get; set; }

        public List<ComboItemViewModel> ComboItens { get; set; }

        public string Origem { get; set; }
    }
}
