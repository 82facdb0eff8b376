/*
 * Records one chosen option as an int code plus a nullable quantity, with labels keyed into
 * WizardOpcaoEscolhidaViewModelRes.
 */
using CALVONO.Consumer.Data.Entities;
using Consumer.Resources.Mobile.Comanda;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class WizardOpcaoEscolhidaViewModel
    {
        [Display(Name = "CodigoOpcao", ResourceType = typeof(WizardOpcaoEscolhidaViewModelRes))]
        public int CodigoOpcao { get; set; }

        [Display(Name = "Quantidade", ResourceType = typeof(WizardOpcaoEscolhidaViewModelRes))]
        public decimal? Quantidade { get; set; }
    }
}
