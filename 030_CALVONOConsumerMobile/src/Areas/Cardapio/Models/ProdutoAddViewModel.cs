/*
 * View model for adding one product to the order: product display data, the quantity the user
 * picks, and the complements and notes on offer alongside those chosen.
 */
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Models {
    public class ProdutoAddViewModel {
        /// <summary>
        /// Starts Qtd at 1 so a new form shows a quantity that already passes the 1 to 5 range
        /// check.
        /// </summary>
        public ProdutoAddViewModel() {
            Qtd = 1;
        }

        [Display(Name = "Codigo", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public int Codigo { get; set; }

        [Display(Name = "Nome", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public string Nome { get; set; }

        [Display(Name = "Descricao", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public string Descricao { get; set; }

        [Display(Name = "Etiqueta", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public string Etiqueta { get; set; }

        /// <summary>
        /// Currency only affects formatting; the decimal itself is not validated.
        /// </summary>
        [DataType(DataType.Currency)]
        [Display(Name = "PrecoVenda", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public decimal PrecoVenda { get; set; }

        /// <summary>
        /// The range is inclusive: 1 and 5 pass, while 0 or 6 makes ModelState invalid.
        /// </summary>
        [Required]
        [Range(1, 5)]
        [Display(Name = "Qtd", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public int Qtd { get; set; }

        [Display(Name = "Indisponivel", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public bool Indisponivel { get; set; }

        [Display(Name = "PorKg", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.ProdutoAddViewModelRes))]
        public bool PorKg { get; set; }

        /// <summary>
        /// The Disponiveis lists hold full entities for rendering the choices, while the
        /// Selecionados lists hold only int values, which the posted form binds into.
        /// </summary>
        public IEnumerable<CALVONO.Consumer.Data.Entities.COMPLEMENTOS> ComplementosDisponiveis { get; set; }
        public IEnumerable<int> ComplementosSelecionados { get; set; }

        public IEnumerable<CALVONO.Consumer.Data.Entities.OBSERVACOES> ObservacoesDisponiveis { get; set; }
        public IEnumerable<int> ObservacoesSelecionadas { get; set; }
    }
}
