/*
 * Describes one selectable option with its code, an optional product-detail code, texts, a price
 * and minimum and maximum item counts, all as plain properties labelled from
 * WizardOpcaoViewModelRes.
 */
using CALVONO.Consumer.Data.Entities;
using Consumer.Resources.Mobile.Comanda;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class WizardOpcaoViewModel
    {
        [Display(Name = "CodigoOpcao", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public int CodigoOpcao { get; set; }

        [Display(Name = "CodigoProdutoDetalhe", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public int? CodigoProdutoDetalhe { get; set; }

        [Display(Name = "Descricao", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public string Descricao { get; set; }

        [Display(Name = "DescricaoCupom", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public string DescricaoCupom { get; set; }

        /// <summary>
        /// This is stored rather than derived from PrecoVenda, so the two can disagree unless
        /// whoever fills the model sets both.
        /// </summary>
        [Display(Name = "PrecoFormatado", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public string PrecoFormatado{ get; set; }

        [Display(Name = "PrecoVenda", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public decimal? PrecoVenda { get; set; }

        /// <summary>
        /// Both limits are decimals, and nothing here checks that QtdItensMin is at most
        /// QtdItensMax.
        /// </summary>
        [Display(Name = "QtdItensMin", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public decimal QtdItensMin { get; set; }

        [Display(Name = "QtdItensMax", ResourceType = typeof(WizardOpcaoViewModelRes))]
        public decimal QtdItensMax { get; set; }
    }
}
