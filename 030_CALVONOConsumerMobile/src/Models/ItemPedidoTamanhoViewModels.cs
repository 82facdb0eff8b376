/*
 * Form model for ordering a product that comes in sizes and may be split into parts. It carries
 * product and size data, price and sale unit, the full and selected observations and complements,
 * combo items, and the selections made for each part.
 */
using CALVONO.Common;
using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile.Models
{
    public class ItemPedidoTamanhoViewModels
    {
        public int CodigoProdutoDetalhe { get; set; }

        public int CodigoEtiqueta { get; set; }

        public string NomeCategoria { get; set; }

        public decimal PrecoVenda { get; set; }

        public bool PorKgOuLt { get; set; }

        public string UnidadeComercializacao { get; set; }

        public string DescricaoProduto { get; set; }

        /// <summary>
        /// Can be set only inside this assembly; code outside it can read availability but not
        /// assign it.
        /// </summary>
        public bool Indisponivel { get; internal set; }

        public decimal? Quantidade { get; set; }

        public List<ItemExibicaoInt32> TodasObservacoes { get; set; }

        public List<ItemExibicaoInt32> ItemObservacoes { get; set; }

        public int[] SelectedObservacoes { get; set; }

        public string ObservacoesAdicionais { get; set; }

        public List<ProdutoViewModel> TodosComplementos { get; set; }

        public ProdutoViewModel[] SelectedComplementos { get; set; }

        public List<ComboItemViewModel> ComboItens { get; set; }

        public int CodigoProduto { get; set; }

        public int CodigoTipoProduto { get; set; }

        public string NomeProduto { get; set; }

        public string NomeProdutoPersonalizado { get; set; }

        public int Tamanho { get; set; }

        public int[] SelectedPartes { get; set; }

        public List<ProdutoTamanhoViewModel> TodosTamanhos { get; set; }

        public List<ProdutoTamanhoViewModel> TodasPartes { get; set; }

        /// <summary>
        /// The jagged arrays keep one inner array per part, holding that part's complements or
        /// observation codes.
        /// </summary>
        public ProdutoViewModel[][] SelectedComplementosParte { get; set; }

        public int[][] SelectedObservacoesParte { get; set; }

        public bool CobrarPeloMaiorValor { get; set; }
    }
}
