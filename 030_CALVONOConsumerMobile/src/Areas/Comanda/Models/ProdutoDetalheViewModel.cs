/*
 * Holds a product's details together with the full sets of options (parts, complements, notes,
 * questions) and arrays of the ones picked, plus a quantity and a price. Every member is a plain
 * property.
 */
using CALVONO.Common;
using Consumer.Resources.Mobile.Comanda;
using CALVONO.Consumer.Mobile.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class ProdutoDetalheViewModel
    {
        [Display(Name = "CodigoProdutoDetalhe", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public int CodigoProdutoDetalhe { get; set; }

        [Display(Name = "CodigoProduto", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public int CodigoProduto { get; set; }

        [Display(Name = "Nome", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public string Nome { get; set; }

        [Display(Name = "Descricao", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public string Descricao { get; set; }

        [Display(Name = "UrlImage", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public string UrlImage { get; set; }

        [Display(Name = "Perguntas", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public List<WizardPerguntaViewModel> Perguntas { get; set; }

        [Display(Name = "TodasPartes", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public List<ProdutoTamanhoViewModel> TodasPartes { get; set; }

        /// <summary>
        /// QtdMaximaPartes is only stored; this class does not compare it with the length of
        /// SelectedPartes.
        /// </summary>
        [Display(Name = "QtdMaximaPartes", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public int QtdMaximaPartes { get; set; }

        /// <summary>
        /// Holds plain int values, unlike TodasPartes, which holds ProdutoTamanhoViewModel objects.
        /// </summary>
        [Display(Name = "SelectedPartes", ResourceType = typeof(ProdutoDetalheViewModelRes))]
        public int[] SelectedPartes{ get; set; }

        public string ObservacoesAdicionais { get; set; }

        public IEnumerable<ProdutoViewModel> TodosComplementos { get; set; }

        public List<ItemExibicaoInt32> TodasObservacoes { get; set; }

        public int Quantidade { get; set; }

        public ProdutoViewModel[] SelectedWizardComplementos { get; set; }

        public ItemExibicaoInt32[] SelectedWizardObservacoes { get; set; }

        /// <summary>
        /// This is non-nullable and defaults to 0, whereas ProdutoPartialViewModel.PrecoVenda is
        /// nullable.
        /// </summary>
        public decimal PrecoVenda { get; set; }
    }
}
