/*
 * One chosen option inside a combo: the combo item and position it fills, the product picked, and
 * the observation and complement choices, with the full option lists kept beside the selected
 * codes. Labels and the message for a missing product come from ComboItemViewModelRes resources.
 */
using Consumer.Resources.Mobile.Comanda.App.Models;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Models
{
    public class ComboItemOpcaoSelecionada
    {
        [Display(Name = nameof(ComboItemViewModelRes.ComboItemCodigo), ResourceType = typeof(ComboItemViewModelRes))]
        public int ComboItemCodigo { get; set; }

        [Display(Name = nameof(ComboItemViewModelRes.ComboItemIndex), ResourceType = typeof(ComboItemViewModelRes))]
        public int ComboItemIndex { get; set; }

        /// <summary>
        /// Validation fails when no product is bound, and the Produto resource entry becomes the
        /// error message.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(ComboItemViewModelRes.Produto), ErrorMessageResourceType = typeof(ComboItemViewModelRes))]
        public ProdutoViewModel Produto { get; set; }

        [Display(Name = nameof(ComboItemViewModelRes.TodasObservacoes), ResourceType = typeof(ComboItemViewModelRes))]
        public List<OBSERVACOES> TodasObservacoes { get; set; }

        /// <summary>
        /// Holds only codes; TodasObservacoes carries the full entities to choose from.
        /// </summary>
        [Display(Name = nameof(ComboItemViewModelRes.SelectedObservacoes), ResourceType = typeof(ComboItemViewModelRes))]
        public int[] SelectedObservacoes { get; set; }

        [Display(Name = nameof(ComboItemViewModelRes.ObservacoesAdicionais), ResourceType = typeof(ComboItemViewModelRes))]
        public string ObservacoesAdicionais { get; set; }

        [Display(Name = nameof(ComboItemViewModelRes.TodosComplementos), ResourceType = typeof(ComboItemViewModelRes))]
        public List<ProdutoViewModel> TodosComplementos { get; set; }

        [Display(Name = nameof(ComboItemViewModelRes.SelectedComplementos), ResourceType = typeof(ComboItemViewModelRes))]
        public int[] SelectedComplementos { get; set; }
    }
}
